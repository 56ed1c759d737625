/*
 * Chooses which diamond pickups in the scene are visible for a given route. SetDiamondsInPath
 * numbers every DiamondObject, collects the ones near the inner points of the path, hides every
 * diamond, and then turns on up to targetCountOfDiamonds random picks from that set. With
 * isNeedUseThis off, the scene's diamonds are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiamondsInWorldController : Singleton<DiamondsInWorldController>
{
    [SerializeField] private bool isNeedUseThis = true;
    [SerializeField] private float radius = 10;

	public void SetDiamondsInPath(List<NavPoint> path, int targetCountOfDiamonds)
    {
        if(!isNeedUseThis)
        {
            return;
        }

        DiamondObject[] allDiamondsInWorld;
        InitDiamonds(out allDiamondsInWorld);

        List<DiamondObject> diamondsOnPath = new List<DiamondObject>();

        if (path != null)
        {
            // The path is copied so the caller's list stays unchanged. The first and last points
            // are dropped, so a two-point path searches nothing.
            path = new List<NavPoint>(path);
            if(path.Count > 0)
                path.RemoveAt(0);
            if(path.Count > 0)
                path.RemoveAt(path.Count - 1);
            foreach (var pathPoint in path)
            {
                // A collider counts if its object or a parent has a DiamondObject. Contains
                // reduces a diamond hit by several points or colliders to one entry.
                Collider[] colliders = Physics.OverlapSphere(pathPoint.transform.position, radius);
                foreach (var target in colliders)
                {
                    var diamond = target.GetComponentInParent<DiamondObject>();
                    if (diamond && !diamondsOnPath.Contains(diamond))
                    {
                        diamondsOnPath.Add(diamond);
                    }
                }                 
            }
        }
        
        // Every diamond is hidden, including those far from the path, so only the picks below end
        // up visible.
        for (int i = 0; i < allDiamondsInWorld.Length; i++)
        {
            allDiamondsInWorld[i].gameObject.SetActive(false);
        }

        List<int> indexesOfOnMap = new List<int>();

        for (var i = 0; i < targetCountOfDiamonds; i++)
        {
            // Each pick makes up to eleven draws to avoid an index already taken, and keeps the
            // last draw if all of them collide. So with 3 diamonds on the path and a target of 5,
            // only 3 distinct diamonds show.
            var counter = 10;
            var index = -1;
            while(index < 0 || indexesOfOnMap.Contains(index))
            {
                counter--;
                index = Random.Range(0, diamondsOnPath.Count);
                if(counter < 0)
                {
                    break;
                }
            }
            indexesOfOnMap.Add(index);
        }

        for(var i = 0; i < indexesOfOnMap.Count; i++)
        {
            // The range check skips indexes outside the list, which is the case when no diamond
            // was found near the path.
            if(indexesOfOnMap[i] < diamondsOnPath.Count && indexesOfOnMap[i] >= 0)
                diamondsOnPath[indexesOfOnMap[i]].gameObject.SetActive(true);
        }
	}

    private void InitDiamonds(out DiamondObject[] allDiamondsInWorld)
    {
        allDiamondsInWorld = FindObjectsOfType<DiamondObject>();

        for (int i = 0; i < allDiamondsInWorld.Length; i++)
        {
            allDiamondsInWorld[i].SetId(i);
        }
    }
}

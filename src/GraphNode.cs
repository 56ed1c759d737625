using UnityEngine; 
 
class GraphNode
{
	public GraphLink[] links = null; 
	public NavPoint refPoint = null; 
	public float curDistance; 
	public bool visited = false;   //bool used in the algorithm to confirm if the node is already visited or not.
	public GraphNode lastNode = null; //this is the reference for the node that we've visited on the node way.
}

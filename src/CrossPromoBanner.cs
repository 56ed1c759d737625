/*
 * Shows a cross-promotion banner once per app session. Start, or an outside call to Show, launches
 * the ShowBanner coroutine. It waits, downloads a game list from bannerServerURL, parses it
 * through Init and RemoveThis into tempBase, and picks a random entry. It then loads that entry's
 * image into uiBannerImg and enables the parent Canvas. BtnBanner opens the stored bannerAppURL
 * and hides the Canvas. The static shown flag is shared by all instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoBanner : MonoBehaviour
{
    public List<CrossGame> tempBase = new List<CrossGame>();
    // Показ лого только 1 раз;
    private static bool shown = false;

    public bool showOnStart;
    public float delay;
    public bool removeThisApp;
    public string bannerServerURL;
    protected string bannerAppURL;

    public Image uiBannerImg;

    public struct CrossGame
    {
        public string img;
        public string bundle;
        public string iosId;

        /// <summary>
        /// _iosId defaults to empty, which is what Init passes when a line has only two fields.
        /// </summary>
        public CrossGame(string _img, string _bundle, string _iosId = "")
        {
            img = _img;
            bundle = _bundle;
            iosId = _iosId;
        }

        public string GetUrl()
        {
            string url = string.Empty;

           url = string.Format("market://details?id={0}", bundle);

            return url;
        }


    }



    protected Canvas CanvasBanner
    {
        get
        {
            // Looked up on each access, so the nearest Canvas above this object is the one that
            // gets enabled and disabled.
            return transform.GetComponentInParent<Canvas>();
        }
    }
    // Use this for initialization
    void Start ()
    {
        if (showOnStart)
        {
            Show();
        }
        else
        {
            // With delay at -1, a later Show falls back to the 0.15 second wait in ShowBanner.
            delay = -1;
        }
	}

    //Only 1 show
    public void Show()
    {
        if (!shown)
        {
            StartCoroutine("ShowBanner");
            shown = true;
        }
    }

    IEnumerator ShowBanner()
    {
        string platform = "Default";

        platform = "android";
         
        yield return new WaitForSeconds(delay > 0 ? delay : 0.15f);

        string url = string.Empty;

         // bannerServerURL is used as a format string: {0} gets the segment from GetCompanyName
         // and {1} gets "android".
         url += string.Format(bannerServerURL, GetCompanyName() , platform);

        WWW wwwText = new WWW(url);

        yield return wwwText;

        // An empty response ends the run with nothing shown, and shown stays true, so Show will
        // not start another run.
        if(wwwText.text == string.Empty)
            yield break;

        Init(wwwText.text);
        wwwText.Dispose();

        if (tempBase.Count == 0)
            yield break;

        // Get Img
        int selectId = Random.Range(0, tempBase.Count);

        WWW www = new WWW(tempBase[selectId].img);

        yield return www;

        Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);

        www.LoadImageIntoTexture(texture);
        www.Dispose();

        uiBannerImg.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(texture.width / 2, texture.height / 2));
        CanvasBanner.enabled = true;

        bannerAppURL = tempBase[selectId].GetUrl();


    }
    
    //Пользователь нажал на лого
    public void BtnBanner()
    {
        Debug.Log("OPEN " + bannerAppURL);
        Application.OpenURL(bannerAppURL);
        CanvasBanner.enabled = false;
    }



    void Init(string _txtFile)
    {
        tempBase = new List<CrossGame>();

        //Остісываем массив всех ссрылок
        string[] temp = _txtFile.Split(new char[] { '\r', '\n' });

        // Splitting on both '\r' and '\n' leaves empty strings between CRLF pairs, and the check
        // below skips them.
        for (int i = 0; i < temp.Length; i++)
        {
            if(temp[i] != string.Empty)
            {
                // Each line holds an image URL, a bundle and an optional iOS id, separated by ';'
                // or ','.
                string[] game = temp[i].Split(new char[] { ';' ,','});


                tempBase.Add(new CrossGame(game[0], game[1], game.Length > 2 ? game[2] : string.Empty));
            }
        }

        RemoveThis();
    }

    void RemoveThis()
    {
        
        if (removeThisApp)
        {
            // Удаляем этот из массива
            string currentPackageName = Application.identifier.ToLower();

            for (int i = 0; i < tempBase.Count; i++)
            {
                
                // Only the first entry whose bundle equals the lowercased identifier is removed,
                // so bundles in the list must be lowercase to match.
                if(tempBase[i].bundle.Equals(currentPackageName))
                {
                    tempBase.Remove(tempBase[i]);
                    break;
                }

            }
        }
            

    }

    public string GetCompanyName()
    {

        // Takes the second dot-separated part of the identifier, so "com.studio.game" gives
        // "studio".
        return Application.identifier.Split(new char[] { '.' })[1];

    }

}

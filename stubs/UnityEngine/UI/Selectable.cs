// Stand-in for UnityEngine.UI.Selectable and ColorBlock (Unity UI): the interactable state of a
// control and its target image.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool isInteractable = true;
        private Graphic targetGraphic;
        private ColorBlock colorBlock = ColorBlock.defaultColorBlock;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }

        public ColorBlock colors
        {
            get { return colorBlock; }
            set { colorBlock = value; }
        }

        // The scene gives a control the Image on its own object as its target graphic.
        public Image image
        {
            get
            {
                if (targetGraphic == null) targetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                return targetGraphic as Image;
            }
            set { targetGraphic = value; }
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color disabledColor;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f) }; }
        }
    }
}

/*
 * A section tab button for the in-app screen: Init sets its localized label and the section it
 * stands for, and a click passes that section to the callback given to Init.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class InAppSectionTypeButton : MonoBehaviour
{
    [SerializeField]
    private Button selectButton;

    [SerializeField]
    private Text nameText;

    private InAppSectionType type;

    private System.Action<InAppSectionType> onClickAction;

    public void Init(string nameKey, InAppSectionType type, System.Action<InAppSectionType> onClickAction)
    {
        nameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(nameKey);
        this.type = type;
        this.onClickAction = onClickAction;
    }

    public void SetButtonSprite(Sprite sprite)
    {
        selectButton.image.sprite = sprite;
    }

    protected virtual void Start()
    {
        selectButton.onClick.AddListener(OnSelectButtonClick);
    }

    public void SetButtonColor(Color color)
    {
        selectButton.image.color = color;
    }

    private void OnSelectButtonClick()
    {
        // Does nothing if Init was never called, since the callback is then null.
        onClickAction?.Invoke(this.type);
    }

    public InAppSectionType GetInAppSectionType()
    {
        return this.type;
    }
}

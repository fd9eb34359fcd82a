/*
 * Shows a message passed as showParams[0] with an ad image picked by Player.main.GetIndex();
 * Collect opens the URL for that same index.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GoToPanel : PanelLogic
{
    Image adImage;
    public GoToPanel() : base("GoToPanel")
    {
    }

    protected override void OnInit()
    {

    }

    protected override void OnOpen(params object[] showParams)
    {
        string info = (string)showParams[0];

        BindText("ShowText", info);

        BindButton("Close", HideSelf, ButtonAniType.shake);

        int index = Player.main.GetIndex();
        adImage = gameObject.FindChild<Image>("AdImage");
        // The image path is one-based, so index 0 loads "AD/1".
        BindImage(adImage, UtilTools.StringBuilder("AD/", index + 1));

        BindButton("Collect", () =>
        {
            Player.main.ShowURL(index);
        }, ButtonAniType.shake);
    }
}

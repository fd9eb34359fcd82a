/// <summary>
/// 界面逻辑，由UIManager打开和关闭
/// </summary>
public class PanelLogic : UIBase
{
    public string panelName;

    public PanelLogic(string panelName)
    {
        this.panelName = panelName;
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(params object[] showParams)
    {
    }

    protected virtual void OnClose(bool pushSelf)
    {
    }

    /// <summary>
    /// UIManager passes init as true only for a panel it has just built, so OnInit runs once and
    /// OnOpen runs on every open.
    /// </summary>
    internal void Open(bool init, object[] showParams)
    {
        if (init)
        {
            OnInit();
        }
        OnOpen(showParams);
    }

    /// <summary>
    /// The panel leaves UIManager's registry before it is destroyed, so the next CreatePanel of
    /// this type builds a new one.
    /// </summary>
    public override void HideSelf()
    {
        OnClose(false);
        UIManager.Remove(this);
        Destroy(gameObject);
    }
}

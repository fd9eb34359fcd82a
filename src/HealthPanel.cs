/*
 * Shows the health notice when opened, then destroys the panel's GameObject after three seconds
 * through a coroutine.
 */
using System.Collections;
using UnityEngine;

public class HealthPanel : PanelLogic
{
    public HealthPanel() : base("HealthPanel")
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnOpen(params object[] showParams)
    {
        StartCoroutine(ShowHealthPanel());
    }

    IEnumerator ShowHealthPanel()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}

using UnityEngine;

/// <summary>
/// Home panel view.
/// </summary>
public class HomePanelView : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Play button in home screen is clicked.
    /// </summary>
    public void OnPlay()
    {
        UIManager2.instance.modeSelectionPanel.gameObject.SetActive( true );
        // The panel starts collapsed on a random axis (zero width or zero height) and then grows
        // to full size.
        UIManager2.instance.modeSelectionPanel.transform.localScale  = Random.Range( 0, 2 ) == 0 ? new Vector3( 0, 1, 1 ) : new Vector3( 1, 0, 1 );
        // The last argument is false here, while the closing call in ModeSelectionView passes
        // true.
        UIManager2.instance.ScaleAnObject( UIManager2.instance.modeSelectionPanel.transform, Vector3.one, false );
    }
    /// <summary>
    /// Settings button in home screen is clicked.
    /// </summary>
    public void OnSettings()
    {
        UIManager2.instance.settingPanel.gameObject.SetActive( true );
        UIManager2.instance.settingPanel.transform.localScale = Random.Range( 0, 2 ) == 0 ? new Vector3( 0, 1, 1 ) : new Vector3( 1, 0, 1 );
        UIManager2.instance.ScaleAnObject( UIManager2.instance.settingPanel.transform, Vector3.one, false );
    }
    /// <summary>
    /// Upgrades button in home screen is clicked.
    /// </summary>
    public void OnUpgrades()
    {
        UIManager2.instance.shopPanel.gameObject.SetActive( true );
        UIManager2.instance.shopPanel.transform.localScale = Random.Range( 0, 2 ) == 0 ? new Vector3( 0, 1, 1 ) : new Vector3( 1, 0, 1 );
        UIManager2.instance.ScaleAnObject( UIManager2.instance.shopPanel.transform, Vector3.one, false );
    }
}

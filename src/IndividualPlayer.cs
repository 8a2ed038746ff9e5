using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Individual player.
/// </summary>
public class IndividualPLayer : MonoBehaviour
{
    //For playing animation of the panel.
    public Animator animation;
    public Text playerName;
    public Text playerPosition;
    public Text incrementDecrementText;
    //Normally one arrow will be displayed.
    //either increment or decrement to indicate how much the player had incremented or decreamented
    public GameObject incrementArrow;
    public GameObject decrementArrow;

    /// <summary>
    /// Position when the change was last computed; the next change is measured from it.
    /// </summary>
    private int playerLastPosition;
    private int incrementDecrementValue;
    private bool isOpen;
    // Use this for initialization
    void Start()
    {
        SetInitialValues();
    }
    /// <summary>
    /// When the object is enabled then make it zero.
    /// </summary>
    void OnEnable()
    {
        // Only the text is reset; playerLastPosition keeps its value, so the next change is
        // measured against the old position.
        playerPosition.text = "0";
    }
    /// <summary>
    /// On view player information is clicked.
    /// </summary>
    public void OnViewPlayerInformation()
    {
        UIManager2.instance.gamePlayPanel.ShowPlayerInformation( animation, isOpen );
        // Toggled after the call, so ShowPlayerInformation receives the state from before the
        // click.
        isOpen = !isOpen;
    }
    /// <summary>
    /// Sets the player position.
    /// </summary>
    /// <param name="position">Position.</param>
    public void SetPlayerPosition( int position )
    {
        if ( playerPosition != null )
        {
            playerPosition.text = position.ToString();
        }
    }
    /// <summary>
    /// Sets the player increment decrement value.
    /// 
    /// Before : Player Name : previous position : current position
    /// 
    /// </summary>
    public void SetPlayerIncrementDecrementValue()
    {
        Debug.Log( "Before : " + playerName.text + " : " + playerLastPosition + " : " + playerPosition.text );
        // Parses the displayed text, so the label must always hold a plain integer. Example: last
        // 10, text "14" gives +4.
        incrementDecrementValue = int.Parse( playerPosition.text ) - playerLastPosition;
        playerLastPosition      = int.Parse( playerPosition.text );
        incrementDecrementText.text = incrementDecrementValue.ToString();
        Debug.Log( "After : " + playerName.text + " : " + playerLastPosition + " : " + playerPosition.text );
        //To display the respective arrow.
        if ( incrementDecrementValue > 0 )
        {
            incrementArrow.SetActive( true );
            decrementArrow.SetActive( false );
        }
        else if ( incrementDecrementValue < 0 )
        {
            incrementArrow.SetActive( false );
            decrementArrow.SetActive( true );
        }
        else
        {
            incrementArrow.SetActive( false );
            decrementArrow.SetActive( false );
        }
    }
    /// <summary>
    /// Sets the initial values.
    /// First make all the valuse to zero and then set the position and increment decrement value.
    /// </summary>
    void SetInitialValues()
    {
        playerLastPosition = 0;
        SetPlayerPosition( 0 );
        // With both values at 0, the change is 0 and both arrows end up hidden.
        SetPlayerIncrementDecrementValue();
    }
}

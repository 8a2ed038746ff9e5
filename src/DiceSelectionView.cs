/*
 * Dice picker. While the left mouse button is held, mouse movement spins the shown die through its
 * Rigidbody. The arrow buttons step a wrapped index, which is saved to
 * DataManagaer.Instance.currentDice and used to slide the label row.
 */
using UnityEngine;

public class DiceSelectionView : MonoBehaviour 
{
    public Transform diceLabelParent;
    public float averageXPositionForMove;
    public int totalNumberOfDices;
    public Vector3[] positions;
    public Camera diceCam;
    public Rigidbody currentDiceRigidbody;
    public Transform currentDice;
    /// <summary>
    /// Starts at 0 for each new instance and is not read back from DataManagaer, so the first arrow
    /// press steps from die 0.
    /// </summary>
    int currentDiceNumber;
	void Start () 
    {
	}
	void Update () 
    {
        // A horizontal drag gives an impulse about the negative up axis, and a vertical drag about
        // the right axis. Each is scaled by 50, so a faster drag spins the die harder.
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = diceCam.ScreenToViewportPoint(Input.mousePosition);
            currentDiceRigidbody.AddTorque(-Vector3.up * Input.GetAxis("Mouse X") * 50f, ForceMode.Impulse);
            currentDiceRigidbody.AddTorque(Vector3.right * Input.GetAxis("Mouse Y") * 50f, ForceMode.Impulse);
        }
	}

    public void OnRightArrow()
    {
        // Wraps around both ways over totalNumberOfDices. Only the label row moves; the die it shows
        // is saved as the current die.
        currentDiceNumber++;
        if (currentDiceNumber == totalNumberOfDices)
        {
            currentDiceNumber = 0;
        }
        DataManagaer.Instance.currentDice = currentDiceNumber;
        // The label row's x is the index times averageXPositionForMove: index 2 with a spacing of
        // -3 gives x = -6.
        UIManager2.instance.MoveAnObject(diceLabelParent, new Vector3(averageXPositionForMove * currentDiceNumber, 0, 0), Vector3.one, 0.5f);
    }

    public void OnLeftArrow()
    {
        currentDiceNumber--;
        if (currentDiceNumber < 0)
        {
            // From 0 with 5 dice this gives 4.
            currentDiceNumber = totalNumberOfDices - 1;
        }
        DataManagaer.Instance.currentDice = currentDiceNumber;
        UIManager2.instance.MoveAnObject(diceLabelParent, new Vector3(averageXPositionForMove * currentDiceNumber, 0, 0), Vector3.one, 0.5f);
    }

    public void OnBack()
    {
        gameObject.SetActive(false);
    }
}

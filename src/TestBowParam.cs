/*
 * Runtime tuning handlers: each parses one InputField and writes the value onto the
 * shooterMovement component of gameUiManger.gameControl; non-numeric text makes Convert throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBowParam : MonoBehaviour {

    public GameUiManger gameUiManger;
    public InputField inputStability, inputDrag, inputSpeedType;
    public Camera uiCamera;


    public void OnSpeedChanged()
    {
        gameUiManger.gameControl.GetComponent<shooterMovement>().stability = (float)System.Convert.ToDouble(inputStability.text);
    }

    public void OnDragChanged()
    {
        gameUiManger.gameControl.GetComponent<shooterMovement>().rockerCapsule.drag = (float)System.Convert.ToDouble(inputDrag.text);
    }

    public void OnDSpeedTypeChanged()
    {
        // Typed values start at 1, while speedType is stored from 0.
        gameUiManger.gameControl.GetComponent<shooterMovement>().speedType = System.Convert.ToInt32(inputSpeedType.text)-1 ;
    }

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wind of the current round ("GameInfo/EnvmController" in the game HUD). windForce is the wind
/// speed drawn between minWind and maxWind (rush levels give their own range, other modes use
/// 0..GameConfig.maxWindInChallenge); AddWindOffset turns it into the sideways drift of an arrow at
/// the target. Optional children: "txtWind" (Text) and "imgWindDir" (flipped to point with the wind).
/// </summary>
public class EnvironmentManager : MonoBehaviour
{
    public WindDirection windDirection = WindDirection.right;
    public float windForce;
    public float windImpulse;
    public float minWind;
    public float maxWind;
    private Text txtWind;
    private Transform imgWindDir;

    public void AwakeProc()
    {
        Transform t = transform.Find("txtWind");
        if (t != null)
        {
            txtWind = t.GetComponent<Text>();
        }
        imgWindDir = transform.Find("imgWindDir");
        ResetWindParam(0);
        resetWindForce();
    }

    // Wind range of the level; index counts the wind changes of a game (rush), unused by the others.
    public void ResetWindParam(int index)
    {
        minWind = 0;
        maxWind = GameConfig.maxWindInChallenge;
        if (GameDataManager.gameMode == GameMode.rush)
        {
            RushData data = RushDataManager.GetCurRushData();
            minWind = data.minWind;
            maxWind = data.maxWind;
        }
        else if (GameDataManager.gameMode == GameMode.course)
        {
            maxWind = 0;
        }
    }

    public void resetWindForce()
    {
        windForce = Random.Range(minWind, maxWind);
        windDirection = Random.Range(0, 2) == 0 ? WindDirection.right : WindDirection.left;
        windImpulse = windForce * GameConfig.windCoefficient;
        if (txtWind != null)
        {
            txtWind.text = windForce.ToString("0.0") + "m/s";
        }
        if (imgWindDir != null)
        {
            Vector3 scale = imgWindDir.localScale;
            scale.x = Mathf.Abs(scale.x) * (windDirection == WindDirection.right ? 1 : -1);
            imgWindDir.localScale = scale;
        }
    }

    // Sideways drift at the target: windCoefficient ring widths per m/s of wind for every 10 m,
    // reduced by the equipment's wind resistance.
    public Vector3 AddWindOffset(GameObject arrow, float distance)
    {
        float drift = windImpulse * distance / 10f * GameConfig.radiusPerRing * GetWindResistance();
        return new Vector3(windDirection == WindDirection.right ? drift : -drift, 0, 0);
    }

    private float GetWindResistance()
    {
        float resist = 1f;
        for (int i = 1; i <= 3; i++)
        {
            float prop = EquipDataManager.GetEquipPropData(EquipDataManager.GetCurEquipData((EquipType)i), PropType.windResistance);
            if (prop > 0)
            {
                resist *= prop;
            }
        }
        return resist;
    }
}

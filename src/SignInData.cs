/*
 * Plain data for one sign-in reward: its id, award type and amount.
 */
using UnityEngine;
public class SignInData{

    public int id;
    public AwardType awtype;
    public int award;
}

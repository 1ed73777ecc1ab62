/// <summary>
/// Rush-mode matching screen that reuses ClassicMatching, taking the local player's index and entry
/// fee from the current rush data; the first enable runs StartProc and later ones OnEnableProc.
/// </summary>
public class RushMatching : ClassicMatching {
	#region Base

	private void Update()
	{
		UpdateProc();
	}
	void OnEnable()
	{
		if (!isInit)
		{
			StartProc();
			isInit = true;
		}
		else
		{
			OnEnableProc();
		}
	}

	void OnDisable()
	{
		UIBaseManager.OnDisableProc();
	}

	#endregion

	#region Extend

	protected override int GetSelf()
	{
		return RushDataManager.GetCurRushData().self;
	}
	protected override int GetFee()
	{
		return RushDataManager.GetCurRushData().fee;
	}

	#endregion
}

/// <summary>
/// Flag sets packed 32 to an int (index / 32 picks the int, index % 32 the bit), saved with
/// PlayerPrefsX.SetIntArray under the given key: the layout MissionDataManager uses for "mapsetMission".
/// </summary>
public static class BitMapManager
{
	public static void LoadLoacalBitmap(int count, out int[] bitmap, string key)
	{
		bitmap = new int[count / 32 + 1];
		int[] local = PlayerPrefsX.GetIntArray(key);
		for (int i = 0; i < local.Length && i < bitmap.Length; i++)
			bitmap[i] |= local[i];
		PlayerPrefsX.SetIntArray(key, bitmap);
	}

	public static bool GetBitmap(int[] bitmap, int index)
	{
		return (bitmap[index / 32] & (1 << (index % 32))) != 0;
	}

	public static void SetBitmap(int[] bitmap, int index, bool value, string key)
	{
		int flag = 1 << (index % 32);
		if (value)
			bitmap[index / 32] |= flag;
		else
			bitmap[index / 32] &= ~flag;
		PlayerPrefsX.SetIntArray(key, bitmap);
	}
}

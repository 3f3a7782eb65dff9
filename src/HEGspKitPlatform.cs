/// <summary>
/// Abstract contract for a Gsp back end; HEGspKitManager calls these members and HEGspKitAndroid
/// implements them. The payment methods take no callback, because results come back through the
/// manager.
/// </summary>
internal abstract class HEGspKitPlatform
{
	public abstract void RegisterGspModel();
	public abstract void DC5(int step);
	public abstract void DCStepOfTutorial(int step);
	public abstract void DC101(string category, string subCategory, string attachStatus);
	public abstract void ShowPayment(string validSkuListStrings);
	public abstract void RequestPayment(string validSkuID);
	public abstract void RestoreIAP();
	public abstract void OnApplicationPause(bool paused);
	public abstract string GetUdid();
}

/// <summary>
/// Contract with one parameterless void callback, onCoinDroped, that each implementer must supply.
/// </summary>
public interface ICoinEvent
{
	void onCoinDroped();
}

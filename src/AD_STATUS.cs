/// <summary>
/// Lifecycle states of an ad, from request through reward outcome.
/// </summary>
public enum AD_STATUS
{
	NONE = 0,
	REQUEST = 1,
	LOAD_OK = 2,
	LOAD_FAIL = 3,
	SHOW_AD = 4,
	REWARD_GET = 5,
	REWARD_ERR = 6  
}

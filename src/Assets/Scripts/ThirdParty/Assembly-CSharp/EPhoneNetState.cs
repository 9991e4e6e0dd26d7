/// <summary>
/// Values are implicit: none is 0, wifi is 1 and net is 2, so default(EPhoneNetState) is none.
/// </summary>
public enum EPhoneNetState {
	none,       // 无网
	wifi,       // WiFi
	net,        // 移动网络
}

/// <summary>
/// Assigns consecutive numbers from 9 to 18, with ngui lowest and collect highest.
/// </summary>
public enum ELayer {
	ngui    = 9,
	player  = 10,
	ngui_Scene  = 11,
	particle    = 12,
    net_player  = 13,
	display     = 14,
	ground      = 15,
	monster     = 16,
	npc         = 17,
	collect     = 18,
}

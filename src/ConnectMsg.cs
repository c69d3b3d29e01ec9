/*
 * Connection events numbered below zero, apart from the positive server message ids.
 */

public enum ConnectMsg
{
	Connect = -1,
	Disconnect = -2,
	Failed = -3,
}

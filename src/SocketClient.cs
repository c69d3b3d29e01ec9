/*
 * Shared network types: connection states, server kinds, and delegates for thread steps and
 * received data.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

//网络连接的状态
public enum NET_STATE{
	NOTCONNT,
	CONNECTING,
	CONNECTSUCC,
	CONNECTFAILED,
	ESTABLISHED,//连接建立
	DISCONNECT,
	CLOSED//连接关闭
}

public enum SEVER_TYPE{
	GAME_SERVER,
	UPDATE_SERVER,
	IP_SERVER
}

public delegate TRHEAD_RESULT threadProc();

public enum TRHEAD_RESULT{
	NORMAL,
	SLEEP,//线程休眠
	STOP//线程停止
}

public delegate void OnRecData(Dictionary<string,object> data);

/// <summary>
/// Receives a message id together with its raw body bytes.
/// </summary>
public delegate void MessageHandle(int id, byte[] msg);

/*
 * Carries optional success and error callbacks, both null until a caller assigns them.
 */
using UnityEngine;

public class Message {


	public delegate bool OnSuccess();
	public delegate bool OnError();

	public enum MsgType
	{
		None = 0,
		Default,
		PopUp,
	}

	private uint m_id;
	//원하는 대로 Callback을 처리.
	public OnSuccess onSuccess=null;
	public OnError onError=null;
}

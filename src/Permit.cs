using UnityEngine;

public static class Permit
{
	public static bool IsRequired() { throw new System.NotImplementedException("issue 9"); }
	public static bool RecordAudio { get { throw new System.NotImplementedException("issue 9"); } }
	public static void Request(Permission p) { throw new System.NotImplementedException("issue 9"); }
}

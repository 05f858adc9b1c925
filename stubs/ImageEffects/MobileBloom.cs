// Stand-in for the MobileBloom image effect (a renderer's post effect): a component that is only
// switched on and off.
public class MobileBloom : UnityEngine.MonoBehaviour { }

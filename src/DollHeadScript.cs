using UnityEngine;

/// <summary>
/// The head of a doll: the drag flings the doll's body (parent) away from its chest, and the
/// destroy queue burns the whole doll.
/// </summary>
public class DollHeadScript	:	MonoBehaviour
{
	public	Transform parent;
	public	Transform chest;
	
	
	public void BurnAndDestroy ()
	{
		Destroy(parent.gameObject);
		Destroy(gameObject);
	}
}

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
	[Fact]
	public void TheSixteenthHeadBurnsTheFirstDoll()
	{
		Application.LoadLevel(0);
		var queue = new GameObject("controls").AddComponent<MeshDestroyQueue>();
		var heads = new DollHeadScript[16];
		for (int i = 0; i < heads.Length; i++)
		{
			heads[i] = new GameObject("head").AddComponent<DollHeadScript>();
			heads[i].parent = new GameObject("body").transform;
			queue.AppendKeep(heads[i]);
		}
		Assert.False(heads[0].parent);
		Assert.False(heads[0]);
		foreach (var head in heads[1..])
			Assert.True(head && head.parent);
	}
}

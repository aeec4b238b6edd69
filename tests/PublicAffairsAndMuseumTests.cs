using System;
using System.IO;
using Xunit;

[Collection("game")]
public class PublicAffairsAndMuseumTests
{
	[Fact]
	public void Scratch()
	{
		if (Environment.GetEnvironmentVariable("J14_SCRATCH") == null) return;
		GameSession.NewSaveFolder();
		string output = GameSession.Play(File.ReadAllText("/tmp/j14/cmds.txt"));
		var pao = System.Linq.Enumerable.First(System.Linq.Enumerable.SelectMany(UnityEngine.FrameLoop.AllObjects, o => o.GetComponentsInChildren<PAOMainOverlay>(true)));
		string d = "";
		foreach (var g in pao.GraphsGOs) d += g.name + " " + g.activeSelf + " " + g.GetComponent<WMG_Axis_Graph>().lineSeries.Count + " " + g.GetComponent<WMG_Axis_Graph>().lineSeries[0].GetComponent<WMG_Series>().pointValues.Count + " " + g.GetComponent<WMG_Axis_Graph>().lineSeries[0].name + "/" + g.GetComponent<WMG_Axis_Graph>().lineSeries[0].activeInHierarchy + "\n";
		File.WriteAllText("/tmp/j14/scratch.txt", d + GameSession.Player.Player.NumberOfSeasonsElapsed + "\n" + output);
	}
}

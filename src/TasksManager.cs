using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Holds the tasks a mission step can achieve (MsnSim step attribute TaskAchievedID). An achieved
/// task makes the player skip the steps that name it in DoNotExecuteIfTaskAchievedID and lowers
/// the cost of its mission configuration by the unit costs of the components it avoids. A task ID
/// holds the code "ctg-pgm-cfg" of its mission configuration. Read from the optional data script
/// General Container/Tasks.xml:
/// &lt;Tasks&gt;
///   &lt;Task ID="02-00-1-DOCKING" ActivePeriods="4"&gt;&lt;MsnCmpAvoided ID="AGENA"/&gt;&lt;/Task&gt;
/// &lt;/Tasks&gt;
/// </summary>
public class TasksManager : CoreManager
{
	private Dictionary<string, XmlNode> _tasks = new Dictionary<string, XmlNode>();

	public TasksManager()
	{
	}

	public override void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
	{
		string tasksScript = _dataScriptsManagerScriptRef.GetScript("General Container", "Tasks", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
		// Without the file no step can achieve a task.
		if (tasksScript.Equals(string.Empty))
		{
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(tasksScript);
		foreach (XmlNode taskNode in doc.GetElementsByTagName("Task"))
		{
			_tasks.Add(taskNode.Attributes["ID"].InnerText, taskNode);
		}
	}

	public override void UpdateLanguageChange(object sender)
	{
	}

	public override void Reset()
	{
		_tasks.Clear();
	}

	/// <summary>
	/// A new TaskAchieved for the player to keep.
	/// </summary>
	public TaskAchieved GetTaskAchieved(string taskID)
	{
		XmlNode taskNode = _tasks[taskID];
		TaskAchieved taskAchieved = new TaskAchieved();
		taskAchieved.ID = taskID;
		taskAchieved.ActivePeriodsRemaining = int.Parse(taskNode.Attributes["ActivePeriods"].InnerText);
		foreach (XmlNode msnCmpAvoidedNode in taskNode.SelectNodes("MsnCmpAvoided"))
		{
			taskAchieved.AddMsnCmpAvoidedID(msnCmpAvoidedNode.Attributes["ID"].InnerText);
		}

		return taskAchieved;
	}

	/// <summary>
	/// The IDs of the tasks of a mission configuration, matched like Player's cost reduction: the ID
	/// contains "ctg-pgm-cfg".
	/// </summary>
	public List<string> GetAllTasksAchievedFromMsnCnfg(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		string msnCnfgCode = pgmCtgID + "-" + pgmID + "-" + msnCnfgID.ToString();
		List<string> tasksIDs = new List<string>();
		foreach (string taskID in _tasks.Keys)
		{
			if (taskID.Contains(msnCnfgCode))
			{
				tasksIDs.Add(taskID);
			}
		}

		return tasksIDs;
	}
}

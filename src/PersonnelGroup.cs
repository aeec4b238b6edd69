/*
 * Keeps a named list of employees with a counter for handing out IDs, applies group-wide salary
 * and morale changes, and saves or loads the group as XML. LoadData rebuilds the list from the
 * Employee children that SaveData writes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Personnel group contains all of the employees from a group
/// </summary>
public class PersonnelGroup
{

	#region - Variables -

	public string Name;
	public List<Employee> Employees = new List<Employee>();
	private int _nextEmployeeID = 1;
	/// <summary>
	/// Each read returns the current value and then advances it, so two reads hand out two
	/// different IDs.
	/// </summary>
	public int NextEmployeeID { get { return _nextEmployeeID++; } }
	#endregion
	
	#region - Constructors -
	
	public PersonnelGroup(string name){Name = name;}
	#endregion
	
	public void UpdateSalariesAcrossAllGroup(float salariesAdjustmentPercentage)
	{
		// The adjustment is a percentage of each salary; 10 on a salary of 2000 gives 2000 +
		// 10/100*2000 = 2200.
		Employees.ForEach(o=>{o.Salary = o.Salary + salariesAdjustmentPercentage/100*o.Salary;});
	}

	public void UpdateMoraleAcrossAllGroup(int moraleDeltaPercentage)
	{
		// Morale is clamped to 0..100, so 95 plus 10 becomes 100.
		Employees.ForEach(o=>{o.Morale+=moraleDeltaPercentage;if(o.Morale>100){o.Morale=100;}else if(o.Morale<0){o.Morale=0;}});
	}

	
	#region - Save and Load -
	
	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlNode = doc.CreateElement("PersonnelGroup");
		xmlNode.SetAttribute("Name", Name);
		xmlNode.SetAttribute("NextEmployeeID", _nextEmployeeID.ToString());
		// LoadData ignores this count and walks the Employee children instead.
		xmlNode.SetAttribute("NumEmployees", Employees.Count.ToString());
		for(int i = 0; i < Employees.Count; i++)
		{
			xmlNode.AppendChild(Employees[i].SaveData(doc));
		}
		return xmlNode;
	}
	
	public void LoadData(XmlNode xmlNode)
	{
		this.Name = xmlNode.Attributes["Name"].InnerText;
		this._nextEmployeeID = int.Parse(xmlNode.Attributes["NextEmployeeID"].InnerText);
		// Existing employees are dropped, so loading replaces the list rather than adding to it.
		Employees.Clear();
		XmlNodeList arYearNodeList = xmlNode.SelectNodes("Employee");
		foreach (XmlNode child in arYearNodeList)
		{
			Employee employee = null; 
			string employeeType = child.Attributes["Type"].InnerText;
			// The Type attribute selects which Employee subclass is created before it reads its
			// own data.
			if(employeeType == "MissionControlEmployee") 					{employee = new MissionControlEmployee();    }
			else if(employeeType == "AstronautEmployee") 					{employee = new AstronautEmployee();}
			else if(employeeType == "SETEmployee") 						    {employee = new SETEmployee();}

			employee.LoadData(child);

			Employees.Add(employee);
		}
	}
	
	#endregion

}

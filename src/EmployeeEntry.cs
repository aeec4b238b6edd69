/*
 * Fills one row of a personnel list with an employee's or recruitment candidate's details, and
 * reports clicks on the row back to the owning overlay. Both SetValues overloads flatten their
 * source into plain values and pass them to SetEmployeeEntryData. That method records the type and
 * IDs, then looks the global ID up among the player's active and inactive staff. If a staff record
 * is found, the row shows its status and portrait; if not, the row shows the recruit status and
 * the candidate's portrait. Skill values are copied into a fixed five-slot array, so a row can
 * show at most five skills.
 */
using System;
using UnityEngine;

public class EmployeeEntry : UIScreenOrOverlay
{
	public UITexture PortraitImage;
	public UILabel NameLabel;
	public UILabel StatusLabel;
	public UILabel AgeLabel;
	public UILabel AgeValueLabel;
	public UILabel SalaryValueLabel;
	public UILabel MoraleValueLabel;
	public UILabel LearningPotentialValueLabel;
	public UILabel[] SkillsCompetenciesLabels;
	public UILabel[] SkillsCompetenciesValuesLabels;
	public UISprite[] SkillsCompetenciesBackgrounds;

	public Color HighlightedSkillColour;
	public Color[] SkillsBackgroundsColours;

	private PersonnelManager.EmployeeTypeT _employeeType;
	private int _employeeID;
	private int _employeeGlobalID;
	private Employee _employee;
	private GenericPersonnelOverlay _genericPersonnelOverlayScriptRef;
	/// <summary>
	/// Holds at most five values, so a prefab with more than five skill labels would overrun it in
	/// the fill loop.
	/// </summary>
	private float[] _employeeSkillsCompetencies = new float[5];

	public PersonnelManager.EmployeeTypeT EmployeeType
	{
		get { return _employeeType; }
	}

	public int EmployeeID
	{
		get { return _employeeID; }
	}

	public int EmployeeGlobalID
	{
		get { return _employeeGlobalID; }
	}

	public Employee Employee
	{
		get { return _employee; }
	}

	public override void Initialize()
	{
		base.Initialize();

		AgeLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("AGE");
	}

	/// <summary>
	/// Entry point for someone already on staff. The joined year and season come from the
	/// employee's own record.
	/// </summary>
	public virtual void SetValues(AssetsProvider assetsProvider, Player player, GameWorld gameWorld,
		PersonnelManager personnelManager, PersonnelManager.EmployeeTypeT employeeType, Employee employee,
		GenericPersonnelOverlay genericPersonnelOverlayScriptRef, int highlightedSkillIndex,
		bool mustHighlightMinAndMaxSkillCompetencies = true)
	{
		SetEmployeeEntryData(assetsProvider, player, gameWorld, personnelManager, employeeType, employee.GlobalID, employee.ID,
			employee.Name, employee.YearJoined, employee.SeasonJoined, employee.Age, Employee.GetAllSkillsCompetenciesNames(gameWorld, employeeType, false),
			employee.GetAllSkillsCompetencies(), employee.Salary, employee.Morale,employee.LearningPotential,
			genericPersonnelOverlayScriptRef, highlightedSkillIndex, mustHighlightMinAndMaxSkillCompetencies);
	}

	/// <summary>
	/// Entry point for a candidate, who has no join date, so zeros are passed for it. The
	/// candidate's global ID is passed as both the global ID and the local ID, so OnClick reports
	/// the global ID for candidates.
	/// </summary>
	public void SetValues(AssetsProvider assetsProvider, Player player, GameWorld gameWorld,
		PersonnelManager personnelManager, PersonnelManager.EmployeeTypeT employeeType, PersonnelCandidate candidate,
		GenericPersonnelOverlay genericPersonnelOverlayScriptRef, int highlightedSkillIndex,
		bool mustHighlightMinAndMaxSkillCompetencies = true)
	{
		SetEmployeeEntryData(assetsProvider, player, gameWorld, personnelManager, employeeType, candidate.GlobalID, candidate.GlobalID,
			candidate.Name, 0, 0, candidate.Age, Employee.GetAllSkillsCompetenciesNames(gameWorld, employeeType, false),
			candidate.GetAllSkillCompetencies(), candidate.Salary, candidate.Morale,candidate.LearningPotential,
			genericPersonnelOverlayScriptRef, highlightedSkillIndex, mustHighlightMinAndMaxSkillCompetencies);
	}

	private void SetEmployeeEntryData(AssetsProvider assetsProvider, Player player, GameWorld gameWorld,
		PersonnelManager personnelManager, PersonnelManager.EmployeeTypeT employeeType, int employeeGlobalID,
		int employeeID, string employeeName, int yearJoined, int seasonJoined, float employeeAge,
		string[] employeeSkillCompetenciesNames, float[] employeeSkillCompetencies, float salary, int morale, int learningPotential,
		GenericPersonnelOverlay genericPersonnelOverlayScriptRef, int highlightedSkillIndex,
		bool mustHighlightMinAndMaxSkillCompetencies)
	{
		_employeeType = employeeType;
		_employeeID = employeeID;
		_employeeGlobalID = employeeGlobalID;
		Employee.ActiveOrInactiveStatusT status;
		// A null result means the global ID is not among the player's staff, so the row is treated
		// as a recruit further down.
		_employee = player.GetActiveOrInactiveEmployeeBasedOnGlobalID(employeeType, employeeGlobalID, out status);

		if (_employee != null)
		{
			// Status
			string sStatus = string.Empty;
			// The checks below run in order and the first match wins: an assigned astronaut who is
			// also in a rest season shows ASSIGNED. If no branch matches, the label shows the
			// status prefix followed by an empty string.
			if (status == Employee.ActiveOrInactiveStatusT.Active)
			{
				if (_employee.IsAvailable())
					sStatus = "[649E16]" + gameWorld.GetCommonGameWorldOrUIString("AVAILABLE");
				else if (_employee.IsInBasicTraining())
				{
					sStatus = gameWorld.GetCommonGameWorldOrUIString("BASIC_TRAINING_FOR") + " " + _employee.SeasonsInTrainingRemaining + " " +
					          gameWorld.GetCommonGameWorldOrUIString("SEASONS_LOWERCASE") + ".";
				}
				else if (_employee.IsInAdvancedTrainingNonPermanent())
				{
					sStatus = gameWorld.GetCommonGameWorldOrUIString("ADV_TRAINING_FOR") + " " + _employee.SeasonsInTrainingRemaining + " " +
					          gameWorld.GetCommonGameWorldOrUIString("SEASONS_LOWERCASE") + ".";
				}
				else if (_employee.IsInPermanentAdvancedTraining())
				{
					// Permanent advanced training also shows the target skill level as a
					// one-decimal percentage after the arrow.
					sStatus = gameWorld.GetCommonGameWorldOrUIString("ADV_TRAINING_FOR") + " " + _employee.SeasonsInTrainingRemaining + " " +
					          gameWorld.GetCommonGameWorldOrUIString("SEASONS_LOWERCASE") + " (" + gameWorld.GetCommonGameWorldOrUIString("PERMANENT") + " -> " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(_employee.TargetSkillLevelForPermanentAdvancedTraining) + ").";
				}
				else if (_employee.IsAssigned())
					sStatus = gameWorld.GetCommonGameWorldOrUIString("ASSIGNED");
				else if (_employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS &&
				        (_employee as AstronautEmployee).IsInRestSeason())
					sStatus = gameWorld.GetCommonGameWorldOrUIString("IN_REST_SEASON");
				else if (_employee.IsUnavailable())
				{
					// The leading bracketed hex code is a colour tag that the label renders, as
					// with the green tag on AVAILABLE above.
					sStatus = "[c83a00]" + gameWorld.GetCommonGameWorldOrUIString("UNAVAILABLE_FOR") + " " +
					          _employee.UnavailableSeasonsRemaining + " " + gameWorld.GetCommonGameWorldOrUIString("SEASON_S");
				}

			}
			else if (status == Employee.ActiveOrInactiveStatusT.Dismissed)
				sStatus = gameWorld.GetCommonGameWorldOrUIString("DISMISSED");
			else if (status == Employee.ActiveOrInactiveStatusT.Resigned)
				sStatus = gameWorld.GetCommonGameWorldOrUIString("RESIGNED");
			else if (status == Employee.ActiveOrInactiveStatusT.Retired)
				sStatus = gameWorld.GetCommonGameWorldOrUIString("RETIRED");
			else if (status == Employee.ActiveOrInactiveStatusT.Fallen)
				sStatus = gameWorld.GetCommonGameWorldOrUIString("DECEASED");

			// StatusLabel, and the salary, morale and learning-potential labels below, are
			// optional in the prefab, so they are null-checked. The name, age and skill labels are
			// not optional.
			if (StatusLabel != null)
				StatusLabel.text = gameWorld.GetCommonGameWorldOrUIString("STATUS") + ": " + sStatus;
		}
		else
		{
			if (StatusLabel != null)
				StatusLabel.text = gameWorld.GetCommonGameWorldOrUIString("STATUS") + ": " + gameWorld.GetCommonGameWorldOrUIString("RECRUIT");
		}

		// Name
		NameLabel.text = employeeName;

		// Age
		int employeeAgeInt = Mathf.FloorToInt(employeeAge);
		// The age is floored before the retirement check and before display, so 34.9 is tested and
		// shown as 34. An age near retirement gets a red colour tag in front of it.
		string sEmployeeAge =
			personnelManager.IsEmployeeApproachingRetirementAge(employeeType, employeeAgeInt) ?
				("[FF0000]") :
				string.Empty;
		sEmployeeAge += Mathf.FloorToInt(employeeAgeInt);
		AgeValueLabel.text = sEmployeeAge;

		// Skills/Competencies
		for (int i=0; i<SkillsCompetenciesLabels.Length; ++i)
		{
			// The names and values arrays must have at least as many entries as there are skill
			// labels, or this loop goes out of range.
			SkillsCompetenciesLabels[i].text = employeeSkillCompetenciesNames[i];
			_employeeSkillsCompetencies[i] = employeeSkillCompetencies[i];
			SkillsCompetenciesValuesLabels[i].text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(employeeSkillCompetencies[i]);
		}

		// Colour label
		TintSkillCompetencyNameAndValueLabels(highlightedSkillIndex, HighlightedSkillColour); // only highlighted skill has special colour

		// Colour Background
		TintSkillCompetencyBackground(highlightedSkillIndex, SkillsBackgroundsColours[2]); // only highlighted skill has special colour

		if (SalaryValueLabel != null)
			SalaryValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlaceNoDollarSign(salary);

		if (MoraleValueLabel != null)
			MoraleValueLabel.text = morale.ToString();

		if (LearningPotentialValueLabel != null)
			LearningPotentialValueLabel.text = learningPotential.ToString();

		_genericPersonnelOverlayScriptRef = genericPersonnelOverlayScriptRef;

		// Portrait image
		if (_employee != null)
		{
			// The portrait arrives through a callback, so the texture may be set after this method
			// returns.
			assetsProvider.GetPortraitPhotoOrSilhouette(_employeeType, _employee,
				delegate(UnityEngine.Object value)
				{
					PortraitImage.mainTexture = (Texture)value;
				});
		}
		else
		{
			// In the recruit case the candidate is fetched again from the personnel manager by
			// global ID, so that the asset lookup gets a candidate object.
			PersonnelCandidate personnelCandidate = personnelManager.GetPersonnelCandidate(_employeeType, _employeeGlobalID);

			assetsProvider.GetPortraitPhotoOrSilhouette(_employeeType, personnelCandidate,
				delegate(UnityEngine.Object value)
				{
					PortraitImage.mainTexture = (Texture)value;
				});
		}
	}

	/// <summary>
	/// Finds the first index of the smallest value and the first index of the largest value. The
	/// comparisons are strict, so ties keep the earlier index: {0.2, 0.8, 0.2, 0.8} gives min 0 and
	/// max 1. An empty array leaves both indices at -1.
	/// </summary>
	private void GetSkillsCompetenciesMinAndMaxValuesIndices(float[] skillsCompetencies, out int minValueIndex, out int maxValueIndex)
	{
		minValueIndex = maxValueIndex = -1;

		float minValue = float.MaxValue;
		float maxValue = float.MinValue;
		for (int i=0; i<skillsCompetencies.Length; ++i)
		{
			if (skillsCompetencies[i] < minValue)
			{
				minValue = skillsCompetencies[i];
				minValueIndex = i;
			}
		
			if (skillsCompetencies[i] > maxValue)
			{
				maxValue = skillsCompetencies[i];
				maxValueIndex = i;
			}
		}
	}

	/// <summary>
	/// A negative index changes nothing, and 0 to 4 tints just that skill. An index of 5 or more
	/// tints every skill label, so for example 7 colours all rows.
	/// </summary>
	private void TintSkillCompetencyNameAndValueLabels(int index, Color color)
	{
		if (index < 0)
			return;

		if (index < 5)
		{
			SkillsCompetenciesLabels[index].color = SkillsCompetenciesValuesLabels[index].color = color;
		}
		else
		{
			for (int s=0; s<SkillsCompetenciesLabels.Length; ++s)
				SkillsCompetenciesLabels[s].color = SkillsCompetenciesValuesLabels[s].color = color;
		}
	}

	/// <summary>
	/// Uses the same index rule as the label tint: a negative index changes nothing, 0 to 4 tints
	/// one background, and 5 or more tints them all.
	/// </summary>
	private void TintSkillCompetencyBackground(int index, Color color)
	{
		if (index < 0)
			return;

		if (index < 5)
		{
			SkillsCompetenciesBackgrounds[index].color = color;
		}
		else
		{
			for (int s=0; s<SkillsCompetenciesBackgrounds.Length; ++s)
				SkillsCompetenciesBackgrounds[s].color = color;
		}
	}

	public GenericPersonnelOverlay GenericPersonnelOverlay
	{
		get { return _genericPersonnelOverlayScriptRef; }
	}

	/// <summary>
	/// Uses the ID stored by the last SetValues call. Nothing is reported if no overlay reference
	/// was passed.
	/// </summary>
	protected virtual void OnClick()
	{
		if (_genericPersonnelOverlayScriptRef != null)
			_genericPersonnelOverlayScriptRef.PersonnelEntryClicked(_employeeType, _employeeID, this);
	}
}

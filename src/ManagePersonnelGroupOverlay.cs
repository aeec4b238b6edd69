/*
 * Projects the effect of a department-wide salary change. SetValues stores the current expenditure
 * and member morales, and each slider change recomputes the percentage, the projected expenditure
 * and the projected average morale from those stored values. The last percentage and morale change
 * can be read through the two properties.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

//--
public class ManagePersonnelGroupOverlay : UIScreenOrOverlay
{
	//-- Widgets
	public UISlider SalaryAdjustmentSlider;
	public UILabel  SalaryAdjustmentValueLabel;
	public UILabel  ProjectedDepExpenditureValueLabel;
	public UILabel  ProjectedDepMoraleValueLabel;

	private PersonnelManager.EmployeeTypeT _employeeType;
	private float _currentDepartmentExpenditure;
	private List<int> _currentDepartmentMoraleValues;

	private int _salariesAdjustmentPercentage;
	private int _moraleAdjustment;

	//----------------------------------------------------------------------
	public PersonnelManager.EmployeeTypeT EmployeeType
	{
		get { return _employeeType; }
	}

	//----------------------------------------------------------------------
	public void SetValues (PersonnelManager.EmployeeTypeT employeeType,
		                   float currentDepartmentExpenditure,
		                   List<int> currentDepartmentMoraleValues)
	{
		_employeeType = employeeType;
		_currentDepartmentExpenditure = currentDepartmentExpenditure;
		_currentDepartmentMoraleValues = currentDepartmentMoraleValues;
	}

	//----------------------------------------------------------------------
	public int SalariesAdjustmentPercentage
	{
		get { return _salariesAdjustmentPercentage; }
	}

	//----------------------------------------------------------------------
	public int MoraleAdjustment
	{
		get { return _moraleAdjustment; }
	}

	//----------------------------------------------------------------------
	public void OnSalariesAdjustmentChanged ()
	{
		float prop = this.SalaryAdjustmentSlider.value;
		// The slider value from 0 to 1 maps linearly onto -50 to 50, and the cast truncates toward
		// zero: 0.25 gives -25, 0.9 gives 40 and 0.333 gives -16.
		this._salariesAdjustmentPercentage = (int)(Mathf.Lerp (-50.0f, 50.0F, prop));
		this.SalaryAdjustmentValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace (_salariesAdjustmentPercentage);
		// Expenditure scales by the percentage: 1000 at +20 projects 1200, and at -30 projects
		// 700.
		this.ProjectedDepExpenditureValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace (_currentDepartmentExpenditure + _currentDepartmentExpenditure*_salariesAdjustmentPercentage/100.0F);

		// Cuts lower morale three times as much as raises lift it: +10 adds 10, while -10
		// subtracts 30.
		this._moraleAdjustment = _salariesAdjustmentPercentage >= 0? _salariesAdjustmentPercentage : 3*_salariesAdjustmentPercentage;

		// Works on a copy, so the stored morales remain the base for every later slider move.
		List<int> currentMoralesList = new List<int> (_currentDepartmentMoraleValues);
		for (int i=0; i<currentMoralesList.Count; i++)
		{
			currentMoralesList [i] += this._moraleAdjustment;
			// Each morale is clamped to 0..100 after the adjustment, so 90 with +20 becomes 100.
			if (currentMoralesList [i] > 100)
			{
				currentMoralesList [i] = 100;
			}
			else if (currentMoralesList [i] < 0)
			{
				currentMoralesList [i] = 0;
			}
		}

		float projectedDepMoraleValue = 0.0F;
		currentMoralesList.ForEach (o => projectedDepMoraleValue += o);
		// Averages the clamped values; with an empty list this divides 0 by 0, which gives NaN.
		projectedDepMoraleValue /= currentMoralesList.Count;
		this.ProjectedDepMoraleValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace (projectedDepMoraleValue);
	}
}

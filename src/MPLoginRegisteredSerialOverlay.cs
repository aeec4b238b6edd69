using UnityEngine;

public class MPLoginRegisteredSerialOverlay : MPLoginBaseOverlay, PBEMObserver
{
	public override void Initialize()
	{
		base.Initialize();
		_saveMPCredentialsInPlayerPrefs = bool.Parse(PlayerPrefs.GetString("PBEM-SaveMPCredentials", "false"));
		SaveMPCredentialsCheckbox.value = _saveMPCredentialsInPlayerPrefs;
		if (_saveMPCredentialsInPlayerPrefs)
		{
			string text = PlayerPrefs.GetString("PBEM-Login", string.Empty);
			if (!text.Equals(string.Empty))
			{
				LoginValue = text;
			}
			string text2 = PlayerPrefs.GetString("PBEM-Password", string.Empty);
			if (!text2.Equals(string.Empty))
			{
				PasswordValue = text2;
			}
		}
	}

	protected override void Update()
	{
		base.Update();
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
	}

	public void OnSaveCredentialsCheckboxChanged()
	{
		_saveMPCredentialsInPlayerPrefs = SaveMPCredentialsCheckbox.value;
		PlayerPrefs.SetString("PBEM-SaveMPCredentials", SaveMPCredentialsCheckbox.value.ToString());
	}
}

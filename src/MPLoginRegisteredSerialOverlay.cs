/*
 * Login form for players who already have a stored serial number. It restores the
 * saved-credentials checkbox, fills in the stored login and password when that option is on, and
 * saves the checkbox state whenever it changes.
 */
using UnityEngine;

public class MPLoginRegisteredSerialOverlay : MPLoginBaseOverlay, PBEMObserver
{
	public override void Initialize()
	{
		base.Initialize();
		// Stored as text; bool.Parse accepts "True" or "False" in any case, and the default is
		// false.
		_saveMPCredentialsInPlayerPrefs = bool.Parse(PlayerPrefs.GetString("PBEM-SaveMPCredentials", "false"));
		SaveMPCredentialsCheckbox.value = _saveMPCredentialsInPlayerPrefs;
		if (_saveMPCredentialsInPlayerPrefs)
		{
			string savedLogin = PlayerPrefs.GetString("PBEM-Login", string.Empty);
			// An empty saved value leaves the field as it is.
			if (!savedLogin.Equals(string.Empty))
			{
				LoginValue = savedLogin;
			}
			string savedPassword = PlayerPrefs.GetString("PBEM-Password", string.Empty);
			if (!savedPassword.Equals(string.Empty))
			{
				PasswordValue = savedPassword;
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
		// Saved at once, so the choice is kept even without a successful login.
		PlayerPrefs.SetString("PBEM-SaveMPCredentials", SaveMPCredentialsCheckbox.value.ToString());
	}
}

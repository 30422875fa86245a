/*
 * Drives the account scripts through their forms against the in-memory AccountServer, one
 * behaviour per test. Each test seeds what it needs (an account through Registered, the form's
 * text, the user the FB stub signs in as), calls the script's public handler as its button would,
 * and then checks the message text and the groups shown or hidden. Reply checks what the server
 * now holds by logging in again. Where a script's results appear a frame later, the test calls
 * Frames(1) before asserting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : Scene
{
	static string Reply(string email, string password)
	{
		string reply = null;
		AccountServer.Login(email, password, (error, account) => reply = error ?? account.userName);
		return reply;
	}

	/// <summary>
	/// Seeds the account amir, with password secret and Facebook id fb7, and stores amir under
	/// UserName as the signed-in player. The profile, password and Facebook tests below all work on
	/// this account.
	/// </summary>
	static void Registered()
	{
		AccountServer.Register(new Account { userName = "amir", email = "amir@example.com", password = "secret", firstName = "Amir", lastName = "Khan",
			gender = "Male", birthday = "05/17/1990", facebookId = "fb7" }, (error, account) => { });
		PlayerPrefs.SetString("UserName", "amir");
	}

	/// <summary>
	/// Index 0 is male and 1 is female: the gender test reads gender[0] as male for amir.
	/// </summary>
	static Toggle[] Genders()
	{
		Toggle male = new GameObject("Male").AddComponent<Toggle>();
		Toggle female = new GameObject("Female").AddComponent<Toggle>();
		return new Toggle[] { male, female };
	}

	/// <summary>
	/// Every field is valid here: female is chosen and the birthday is split as 03, 09 and 1995.
	/// Each test can then break one field at a time.
	/// </summary>
	static RegisterS SignUpForm()
	{
		RegisterS register = Make<RegisterS>("Register");
		register.gender = Genders();
		register.gender[1].isOn = true;
		register.firstName.text = "Sara";
		register.lastName.text = "Ali";
		register.userName.text = "sara";
		register.email.text = "sara@example.com";
		register.password.text = register.passwordConfirm.text = "pass1";
		register.month.text = "03";
		register.day.text = "09";
		register.year.text = "1995";
		register.agree.isOn = true;
		register.signUpGrp.SetActive(true);
		return register;
	}

	[Fact]
	public void SignUpCreatesTheAccountFromTheFormAndClearsIt()
	{
		// The signed-in Facebook user's id is saved on the new account, as the facebookId fb9 read
		// back below shows.
		FB.IsLoggedIn = true;
		FB.UserId = "fb9";
		RegisterS register = SignUpForm();
		register.Register();
		Assert.Equal("Sign up successful", register.messageBoxText.text);
		Assert.False(register.signUpGrp.activeSelf);
		Assert.Equal(string.Empty, register.email.text);
		Assert.Equal("sara", Reply("sara@example.com", "pass1"));
		Account saved = null;
		AccountServer.GetProfile("sara", (error, account) => saved = account);
		Assert.Equal("Female", saved.gender);
		Assert.Equal("03/09/1995", saved.birthday);
		Assert.Equal("fb9", saved.facebookId);
	}

	[Fact]
	public void SignUpRefusesEmptyAndMismatchedFieldsAndATakenEmail()
	{
		Registered();
		RegisterS register = SignUpForm();
		register.firstName.text = string.Empty;
		register.Register();
		Assert.Equal("Please fill up your first name", register.messageBoxText.text);
		register.firstName.text = "Sara";
		register.passwordConfirm.text = "other";
		register.Register();
		Assert.Equal("Passwords do not match", register.messageBoxText.text);
		register.passwordConfirm.text = "pass1";
		// This email belongs to amir, who was registered first, so the server refuses it.
		register.email.text = "amir@example.com";
		register.Register();
		Assert.Equal("This email is already registered", register.messageBoxText.text);
		// After every refusal the form stays open and nothing is registered.
		Assert.True(register.signUpGrp.activeSelf);
		Assert.Equal("No account with this email", Reply("sara@example.com", "pass1"));
	}

	[Fact]
	public void LoginStoresTheUserNameAndOpensHome()
	{
		Registered();
		PlayerPrefs.DeleteKey("UserName");
		LoginS login = Make<LoginS>("Login");
		login.gameObject.SetActive(true);
		login.logInGrp.SetActive(true);
		login.email.text = "amir@example.com";
		login.password.text = "secret";
		login.Login();
		// The message box stays up until the reply is handled. The stored name and the home screen
		// appear only after the next frame.
		Assert.True(login.messageBox.activeSelf);
		Frames(1);
		Assert.Equal("amir", PlayerPrefs.GetString("UserName"));
		Assert.Equal("amir", GameManagerS.playerName);
		Assert.True(login.homeScreenGrp.activeSelf && login.storeProfile.activeSelf && GameManagerS.signIn);
		Assert.False(login.logInGrp.activeSelf || login.messageBox.activeSelf);
	}

	[Theory]
	[InlineData("amir@example.com", "wrong")]
	[InlineData("nobody@example.com", "secret")]
	public void LoginFailsOnAWrongPasswordOrAnUnknownEmail(string email, string password)
	{
		Registered();
		// Removes the name that Registered stored, so the last assert shows that a failed login
		// stores none.
		PlayerPrefs.DeleteKey("UserName");
		LoginS login = Make<LoginS>("Login");
		login.gameObject.SetActive(true);
		login.email.text = email;
		login.password.text = password;
		login.Login();
		Frames(1);
		// A wrong password and an unknown email give the same text.
		Assert.Equal("Login failed \n Incorrect email or password", login.messageBoxText.text);
		Assert.False(PlayerPrefs.HasKey("UserName") || login.homeScreenGrp.activeSelf);
	}

	[Fact]
	public void LogOutForgetsThePlayerAndLoadsTheFirstLevel()
	{
		PlayerPrefs.SetString("UserName", "amir");
		new GameObject("LogOut").AddComponent<LogOutS>().LogOut();
		Assert.False(PlayerPrefs.HasKey("UserName"));
		// The stub starts loadedLevel at -1, so a 0 here proves that level 0 was asked for.
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData("amir@example.com", "A password reset mail \n has been sent")]
	[InlineData("nobody@example.com", "No account with this email")]
	public void PasswordResetShowsTheWaitThenTheReply(string email, string reply)
	{
		Registered();
		PasswordResetS reset = Make<PasswordResetS>("Reset");
		reset.gameObject.SetActive(true);
		reset.emailTo.text = email;
		reset.ResetPassword();
		// The wait text shows at once, and the server's reply replaces it one frame later.
		Assert.True(reset.messageBoxBG.activeSelf);
		Assert.Equal("Checking email", reset.messageBoxText.text);
		Frames(1);
		Assert.Equal(reply, reset.messageBoxText.text);
	}

	/// <summary>
	/// Activates the form and runs one frame. By then the stored player's profile has been copied
	/// into the fields.
	/// </summary>
	static GetProfileS ProfileForm()
	{
		GetProfileS form = Make<GetProfileS>("Profile");
		form.gender = Genders();
		form.gameObject.SetActive(true);
		Frames(1);
		return form;
	}

	[Fact]
	public void TheProfileFormIsFilledFromTheStoredPlayersAccount()
	{
		Registered();
		GetProfileS form = ProfileForm();
		Assert.Equal("Amir", form.firstName.text);
		Assert.Equal("Khan", form.lastName.text);
		Assert.True(form.gender[0].isOn);
		Assert.False(form.gender[1].isOn);
		Assert.Equal("amir@example.com", form.email.text);
		Assert.Equal("05/17/1990", form.month.text + "/" + form.day.text + "/" + form.year.text);
		// The email as loaded is remembered, so a later update can tell whether it changed.
		Assert.Equal("amir@example.com", GetProfileS.emailOld);
	}

	/// <summary>
	/// Shares the profile form's widgets, so the update reads the values already filled in from the
	/// account.
	/// </summary>
	static UpdateProfile EditForm(GetProfileS form)
	{
		UpdateProfile update = Make<UpdateProfile>("Update");
		update.firstName = form.firstName;
		update.lastName = form.lastName;
		update.gender = form.gender;
		update.email = form.email;
		update.month = form.month;
		update.day = form.day;
		update.year = form.year;
		return update;
	}

	[Fact]
	public void ProfileUpdateSavesTheFormAndTheNewEmail()
	{
		Registered();
		UpdateProfile update = EditForm(ProfileForm());
		update.firstName.text = "Amer";
		update.email.text = "amer@example.com";
		update.ProfileUpdate();
		// The email differs from emailOld, so the change is flagged and emailOld takes the new
		// address.
		Assert.True(update.emailchange);
		Assert.Equal("Profile updated", update.messageBoxText.text);
		Assert.Equal("amir", Reply("amer@example.com", "secret"));
		Assert.Equal("amer@example.com", GetProfileS.emailOld);
		// A new profile form reads the saved first name back from the server.
		Assert.Equal("Amer", ProfileForm().firstName.text);
	}

	[Fact]
	public void ProfileUpdateRefusesAnEmptyNameAndATakenEmail()
	{
		Registered();
		AccountServer.Register(new Account { userName = "sara", email = "sara@example.com" }, (error, account) => { });
		UpdateProfile update = EditForm(ProfileForm());
		update.lastName.text = string.Empty;
		update.ProfileUpdate();
		Assert.Equal("Please fill up your last name", update.messageBoxText.text);
		update.lastName.text = "Khan";
		update.email.text = "sara@example.com";
		update.ProfileUpdate();
		Assert.Equal("This email is already registered", update.messageBoxText.text);
		// After both refusals amir still logs in with his old email and password.
		Assert.Equal("amir", Reply("amir@example.com", "secret"));
	}

	[Fact]
	public void ChangePasswordChecksTheEntriesThenTheNewOneLogsIn()
	{
		Registered();
		ChangePassword change = Make<ChangePassword>("Change");
		change.newPassword.text = "fresh";
		change.reEnterPassword.text = "frish";
		// The change applies to the stored player amir. The mismatch is caught before the server
		// is called.
		change.PasswordChange();
		Assert.Equal("Passwords do not match", change.messageBoxText.text);
		change.reEnterPassword.text = "fresh";
		change.PasswordChange();
		Assert.Equal("Password changed", change.messageBoxText.text);
		// The old password now fails and the new one logs in.
		Assert.Equal("Wrong password", Reply("amir@example.com", "secret"));
		Assert.Equal("amir", Reply("amir@example.com", "fresh"));
	}

	[Fact]
	public void PasswordCheckOpensUpdateInfoOnlyForTheRightPassword()
	{
		Registered();
		PasswordCheckS check = Make<PasswordCheckS>("Check");
		check.passwordBox.SetActive(true);
		check.passwordInput.text = "nope";
		check.PasswordCheck();
		Assert.Equal("Wrong password", check.messageText.text);
		Assert.False(check.updateInfo.activeSelf);
		check.passwordInput.text = "secret";
		check.PasswordCheck();
		// The right password closes the message and the password box and opens the update form.
		Assert.False(check.messageBoxBG.activeSelf || check.passwordBox.activeSelf);
		Assert.True(check.updateInfo.activeSelf);
	}

	[Fact]
	public void FacebookLoginThenCheckFBUserFindsTheAccountOrAsksToSignUp()
	{
		Registered();
		CheckFBUserS check = Make<CheckFBUserS>("CheckFB");
		TestFacebookLogS facebook = Make<TestFacebookLogS>("FacebookLog");
		// FB.loginUser is unset here, so the stub leaves the player signed out and the check asks
		// for a Facebook login.
		facebook.LoginFB();
		check.CheckFBUser();
		Assert.Equal("Please log in to Facebook first", check.messageBoxText.text);
		FB.loginUser = "fb8";
		facebook.LoginFB();
		check.CheckFBUser();
		// fb8 belongs to no account, so the player is sent to sign up and the password box stays
		// closed.
		Assert.Equal("No account for this Facebook user \n Please sign up", check.messageBoxText.text);
		Assert.False(check.passwordBox.activeSelf);
		FB.loginUser = "fb7";
		facebook.LoginFB();
		check.CheckFBUser();
		// fb7 is amir's Facebook id, so the password entry opens.
		Assert.True(check.passwordBox.activeSelf && check.enterButton.activeSelf);
	}
}

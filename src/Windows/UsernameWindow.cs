/*
 * Runs the login and registration screen. Two toggled views share one play button, which logs in
 * when the login view is active and registers otherwise. Both paths validate the inputs, show a
 * loading window and send a request. On failure the loader shows the server's error description;
 * on success it hides and this window closes. The policy, terms and recovery buttons hand external
 * links to RemoteActionManager.
 */
using UnityEngine;

namespace Windows{
	public class UsernameWindow : Window {
		
		public InputElement playButton;
		public TextInputElement registerUsername;

		public TextInputElement loginUsername;
		public TextInputElement loginPassword;
		public InputElement loginViewButton;
		public InputElement registerViewButton;
		
		
		public GameObject loginView;
		public GameObject registerView;
		
		public InputElement privacyPolicy;
		public InputElement termsOfUse;

		public InputElement recoverPassword;

		public CameraInputHandler inputHandler;

		protected override void Start ()
		{
			base.Start ();
			// Turns off global camera input and uses the always-true predicate to clear the queued
			// inputs of every handler FindAll returns.
			GlobalCameraInputHandler.SetEnabled (false);
			GlobalCameraInputHandler.FindAll (handler => {return true;}).ForEach (handler => {
				handler.ClearInputs();
			});

		}

		void OnEnable(){
			playButton.inputAction += HandlePlayButtonAction;
			privacyPolicy.inputAction += HandlePrivacyInputAction;
			termsOfUse.inputAction += HandleTermsInputAction;
			loginViewButton.inputAction += HandleSwapViewButton;
			registerViewButton.inputAction += HandleSwapViewButton;
            recoverPassword.inputAction += HandleRecoverPasswordInputAction;
		}

        void HandleRecoverPasswordInputAction(InputElement element, InputElement.InputAction action, IInput input)
        {
            // The handlers in this window react to End alone and make no IsConsideredClick test.
            if(action != InputElement.InputAction.End) return;
            RemoteActionManager.HandleRemoteAction(new RemoteAction{type = "external", payload = "http://www.game-site.example/resetpassword"});

        }

		void HandleSwapViewButton(InputElement element, InputElement.InputAction action, IInput input){
			if(action != InputElement.InputAction.End ) return;

			// Any element other than loginViewButton, which here means registerViewButton, shows
			// the register view.
			if(element == loginViewButton){
				loginView.SetActive(true);
				registerView.SetActive(false);
			}
			else{
				loginView.SetActive(false);
				registerView.SetActive(true);
			}
		}

		void OnDisable(){
			playButton.inputAction -= HandlePlayButtonAction;
			privacyPolicy.inputAction -= HandlePrivacyInputAction;
			termsOfUse.inputAction -= HandleTermsInputAction;
			loginViewButton.inputAction -= HandleSwapViewButton;
			registerViewButton.inputAction -= HandleSwapViewButton;
            recoverPassword.inputAction -= HandleRecoverPasswordInputAction;
		}
		
		void HandlePrivacyInputAction(InputElement element, InputElement.InputAction action, IInput input){
			
			if(action != InputElement.InputAction.End) return;
            RemoteActionManager.HandleRemoteAction(new RemoteAction{type = "external", payload = "http://www.game-site.example/privacypolicy"});

		}

		void HandleTermsInputAction(InputElement element, InputElement.InputAction action, IInput input){
			
			if(action != InputElement.InputAction.End) return;
            RemoteActionManager.HandleRemoteAction(new RemoteAction{type = "external", payload = "http://www.game-site.example/termsofuse"});
        }

		void HandlePlayButtonAction(InputElement element, InputElement.InputAction action, IInput input){
			if(action != InputElement.InputAction.End) return;

			if(loginView.activeSelf){
				AttemptLogin();
			}
			else{
				AttemptRegister();
			}
		}

		void Update(){
			// Each frame that a load is in progress or a LoadingWindow is open, this screen's
			// inputs are cleared and its handler is disabled.
			if(WindowManager.defaultManager.isLoading || WindowManager.defaultManager.getWindowOfType<LoadingWindow>() != null){
				inputHandler.ClearInputs();
				inputHandler.enabled = false;
			}
			else{
				inputHandler.enabled = true;
			}
		}

		void AttemptLogin(){
			if(!loginUsername.Validate()) return;
			if(!loginPassword.Validate()) return;
			
			// The username is trimmed of surrounding whitespace; the password is sent exactly as
			// typed.
			string usernameText = loginUsername.GetText().Trim();
			string passwordText = loginPassword.GetText();
			
			// The request is sent from the callback of LoadingWindow.Show, after the loader is up.
			LoadingWindow.Show("Login..", ()=>{

				Client.ClientManager.client.Send(new Client.LoginRequest(usernameText, passwordText), (Client.LoginRequest request, AuthWWW.Result result)=>{

					if(result.error != null){
                        // On failure the loader stays up with the error text and this window stays
                        // open for another try.
                        LoadingWindow.SetCloseMessage(result.error.desc);
					}
					else{
						LoadingWindow.Hide();
						this.Close();
					}
					
				});
			});
			
		}

		void AttemptRegister(){

			if(!registerUsername.Validate()) return;

			string usernameText = registerUsername.GetText().Trim();
			// Registration asks only for a name; SessionHandler.clientId goes in the password
			// slot.
			string passwordText = SessionHandler.clientId; 
			
			LoadingWindow.Show("Registering..", ()=>{
				
				Client.ClientManager.client.Send(new Client.RegisterRequest(usernameText, passwordText), (Client.RegisterRequest request, AuthWWW.Result result)=>{
					if(result.error != null){
                        LoadingWindow.SetCloseMessage(result.error.desc);
					}
					else{
						LoadingWindow.Hide();
						this.Close();
                        // The tracking event is recorded only after a successful registration.
                        Rawplot.FindAndTrack("RegisterName");
					}
				});
			});
		}
	}

}

/*
 * Shows a privacy policy dialog on load until the player accepts it, storing acceptance in
 * PlayerPrefs so later launches keep it hidden; Decline only hides it for the current run.
 */
using UnityEngine;

public class Privacy_Policy : MonoBehaviour {
    public GameObject ref_Policy_Dialoug;
    private void Awake() {
        // A missing key reads as 0, so the dialog appears on first launch.
        if ( PlayerPrefs.GetInt( "PriavacyPolicy", 0 ) == 0 ) {
            ref_Policy_Dialoug.gameObject.SetActive( true );
        }

        else {
            ref_Policy_Dialoug.gameObject.SetActive( false );
        }

    }

    public void Button_Clicked( string button_name ) {
        Game_Controller.Instance.ref_soundController._BtnSound();

        switch ( button_name ) {
            case "Decline":
                ref_Policy_Dialoug.gameObject.SetActive( false );
                break;

            case "Accept":
                // Only Accept writes the flag that Awake checks.
                PlayerPrefs.SetInt( "PriavacyPolicy", 1 );
                ref_Policy_Dialoug.gameObject.SetActive( false );
                break;

            case "Privacy":
                Application.OpenURL( "https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit" );
                break;

            default:
                break;
        }
    }
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}

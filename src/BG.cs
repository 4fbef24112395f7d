using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the background sprite picked by Game_Controller.Ran_BG_No.
/// </summary>
public class BG : MonoBehaviour
{
    public Sprite[] ref_BG_Images;
    private int random_bg_no;
    // Start is called before the first frame update
    void Start()
    {
        random_bg_no = Game_Controller.Instance.Ran_BG_No;
        // A Ran_BG_No past the last sprite leaves the Image showing its scene sprite.
        if (random_bg_no <= ref_BG_Images.Length-1)
        {
            gameObject.GetComponent<Image>().sprite = ref_BG_Images[random_bg_no];
        }
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}

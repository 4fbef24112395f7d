using UnityEngine;
using UnityEngine.UI;

public class Change_BG_GP : MonoBehaviour
{
    public Material[] ref_BG_Materials;
    private int bg_no;
    // Start is called before the first frame update
    void Start()
    {
        // Index 7 needs at least eight materials. With fewer, the renderer keeps its own.
        bg_no = 7;
        if (bg_no <= ref_BG_Materials.Length - 1)
        {
            gameObject.GetComponent<MeshRenderer>().material = ref_BG_Materials[bg_no];
        }


    }

    // Update is called once per frame
    private void Update()
    {

    }
}

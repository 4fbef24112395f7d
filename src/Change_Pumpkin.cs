/*
 * Swaps the Image sprite for a random ref_pumpking_sprite entry one second after Start, then keeps
 * swapping, because afterTime re-invokes itself after 0.5 to 1 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class Change_Pumpkin : MonoBehaviour
{
    public Sprite[] ref_pumpking_sprite;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("afterTime", 1);
    }

    void afterTime()
    {
        gameObject.GetComponent<Image>().sprite = ref_pumpking_sprite[Random.Range(1, ref_pumpking_sprite.Length-1)];

        Invoke("afterTime", Random.Range(0.5f, 1));
    }

    private void Update()
    {

    }

}

/*
 * Pops a balloon when an object tagged "arrow" enters its trigger: Boom_Effect is spawned and the
 * balloon is destroyed 0.05 s later. A balloon tagged "danger_baloon" also raises a flag. The next
 * Update turns that flag into one Explosion, which pops every "simple_baloon" within radius 50
 * through Destroy_All_Balloon.
 */
using UnityEngine;

public class Baloon_Behavior : MonoBehaviour
{
    public GameObject Boom_Effect;
    public Material[] ref_Balloon_Material;
    bool isdanger_Baloon_Active;

    private void Awake()
    {
        if (gameObject.tag != "danger_baloon")
        {
            gameObject.GetComponent<Renderer>().material = ref_Balloon_Material[Random.Range(0, ref_Balloon_Material.Length - 1)];
        }
        isdanger_Baloon_Active = false;
    }


    private void Start()
    {
    }

    void Update()
    {
        // The blast runs once, on the first frame after the hit, before the delayed Destroy.
        if (gameObject.tag == "danger_baloon" && isdanger_Baloon_Active)
        {
            Explosion(transform.position, 50);
            isdanger_Baloon_Active = false;
        }
    }

    private void Explosion(Vector3 center, float radius)
    {
        // OverlapSphere also returns this balloon's own collider, but its "danger_baloon" tag
        // fails the check below, so only simple balloons are popped.
        Collider[] colliders = Physics.OverlapSphere(center, radius);

        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].tag == "simple_baloon")
            {
                colliders[i].gameObject.GetComponent<Baloon_Behavior>().Destroy_All_Balloon();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "arrow" && gameObject.tag != "danger_baloon")
        {
            Instantiate(Boom_Effect, gameObject.transform.position, Quaternion.identity);
            Debug.Log("entered " + gameObject.name);
            Destroy(gameObject, 0.05f);
        }

        if (other.gameObject.tag == "arrow" && gameObject.tag == "danger_baloon")
        {
            Instantiate(Boom_Effect, gameObject.transform.position, Quaternion.identity);
            isdanger_Baloon_Active = true;
            // The 0.05 s delay keeps the object alive into a following frame, so Update can see
            // the flag and run Explosion.
            Destroy(gameObject, 0.05f);
        }

    }

    public void Destroy_All_Balloon()
    {
        Instantiate(Boom_Effect, gameObject.transform.position, Quaternion.identity);
        Destroy(gameObject, 0.05f);
    }

}

/*
 * Moves this object upward at a speed set by how many direct children it still has, and decides
 * the level's outcome when it touches the "road" trigger. Start registers this instance as
 * Game_Controller's ref_flying_Handling and clears the shared stop_once flag. Each Update moves
 * the object and then, while stop_once stays false, calls Current_Child_Count. That method picks a
 * vertical speed from the child count or, when too few children remain, turns on gravity and
 * disables this component. On touching "road", the last recorded child count is compared with a
 * per-type threshold to call GameFailed, GameCompleted or the endless-mode path.
 */
using UnityEngine;

public class Flying_Handling : MonoBehaviour
{
    /// <summary>
    /// horizontal_speed is never assigned in this class, so it stays 0 unless another script sets
    /// it.
    /// </summary>
    [HideInInspector]
    public float horizontal_speed;

    [HideInInspector]
    public float vertical_speed;

    [HideInInspector]
    public float amplitude;

    public enum Flying_Type
    {
        none = 0,
        three ,
        five,
        seven,
        nine
    }

    /// <summary>
    /// The position is accumulated here and written back whole every frame, so while this component
    /// is enabled any other change to transform.position is overwritten on the next Update.
    /// </summary>
    private Vector3 temp_Position;

    public Flying_Type ref_Flying_Type;

    /// <summary>
    /// Vertical speeds in units per second, chosen by Current_Child_Count from the child count: F
    /// with the most children left, then M, S and D as the count drops.
    /// </summary>
    public float F_speed;
    public float M_speed;
    public float S_speed;
    public float D_speed;

    public float fall_speed;
    /// <summary>
    /// Set once the road is touched; after that, Current_Child_Count still records the child count
    /// but no longer changes speed or physics.
    /// </summary>
    bool is_reached;

    /// <summary>
    /// Last child count read by Current_Child_Count; OnTriggerEnter judges the outcome from this
    /// stored value rather than a fresh read.
    /// </summary>
    private int remaining_child;

    // Start is called before the first frame update
    void Start()
    {
        is_reached = false;
        // stop_once is shared through Game_Controller; clearing it here lets this instance's
        // Update run Current_Child_Count until another script sets it.
        Game_Controller.Instance.stop_once = false;
        temp_Position = transform.position;
        // The most recently started instance replaces any earlier reference.
        Game_Controller.Instance.ref_flying_Handling = this;
        Fly_setting();
    }

    void Fly_setting()
    {
      vertical_speed = F_speed;
    }


    // Update is called once per frame
    void Update()
    {
        // horizontal_speed is added once per frame without deltaTime, so it is a distance per
        // frame, while vertical_speed is per second; for example, vertical_speed 2 at 50 fps lifts
        // 0.04 per frame.
        temp_Position.x += horizontal_speed;
        temp_Position.y += vertical_speed * Time.deltaTime;
        transform.position = temp_Position;

        if (!Game_Controller.Instance.stop_once)
        {
            Current_Child_Count();
        }
        
    }

    private void Current_Child_Count()
    {
        // transform.childCount counts only direct children, so objects nested deeper do not change
        // the speed tier.
        remaining_child = transform.childCount;

        if(is_reached)
        {
            return;
        }

        // A count outside the listed cases, such as 4 for the three type, or ref_Flying_Type none,
        // leaves vertical_speed unchanged, so it keeps F_speed from Fly_setting or the last tier
        // chosen.
        switch(ref_Flying_Type)
        {
            case Flying_Type.three:
                switch(remaining_child)
                {
                    case 3:
                        vertical_speed = F_speed;
                        break;
                    case 2:
                        vertical_speed = M_speed;
                        break;
                    case 1:
                        vertical_speed = D_speed;
                        break;
                    case 0:
                        // Turning on gravity and disabling this component stops Update, so the
                        // object no longer sets its own position and falls under the Rigidbody.
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                }
                break;
            // Five children: 5 gives F, 4 gives M, 3 gives S and 2 gives D, and losing one more
            // starts the fall at 1.
            case Flying_Type.five:
                switch (remaining_child)
                {
                    case 5:
                        vertical_speed = F_speed;
                        break;
                    case 4:
                        vertical_speed = M_speed;
                        break;
                    case 3:
                        vertical_speed = S_speed;
                        break;
                    case 2:
                        vertical_speed = D_speed;
                        break;
                    case 1:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                    case 0:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                }
                break;
            // Seven children: 7 and 6 give F, 5 gives M, 4 gives S and 3 gives D, and the fall
            // starts at 2.
            case Flying_Type.seven:
                switch (remaining_child)
                {
                    case 7:
                        vertical_speed = F_speed;
                        break;
                    case 6:
                        vertical_speed = F_speed;
                        break;
                    case 5:
                        vertical_speed = M_speed;
                        break;
                    case 4:
                        vertical_speed = S_speed;
                        break;
                    case 3:
                        vertical_speed = D_speed;
                        break;
                    case 2:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                    case 1:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                    case 0:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                }
                break;
            // Nine children: each tier but S covers two counts, so 9 and 8 give F, 7 and 6 give M,
            // 5 gives S, 4 and 3 give D, and the fall starts at 2.
            case Flying_Type.nine:
                switch (remaining_child)
                {
                    case 9:
                        vertical_speed = F_speed;
                        break;
                    case 8:
                        vertical_speed = F_speed;
                        break;
                    case 7:
                        vertical_speed = M_speed;
                        break;
                    case 6:
                        vertical_speed = M_speed;
                        break;
                    case 5:
                        vertical_speed = S_speed;
                        break;
                    case 4:
                        vertical_speed = D_speed;
                        break;
                    case 3:
                        vertical_speed = D_speed;
                        break;
                    case 2:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                    case 1:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                    case 0:
                        gameObject.GetComponent<Rigidbody>().useGravity = true;
                        gameObject.GetComponent<Flying_Handling>().enabled = false;
                        break;
                }
                break;
        }
    }




    private void OnTriggerEnter(Collider other)
    {
        // Reaching the road ends the flight; the outcome depends on remaining_child as last
        // recorded, compared with the per-type thresholds below.
        if (other.gameObject.tag == "road")
        {


            is_reached = true;
            vertical_speed = 0f;

            gameObject.GetComponent<Animator>().enabled = false;
            switch (ref_Flying_Type)
            {
                case Flying_Type.three:
                    if(remaining_child == 0) // if no child is tied, he was reached
                    {
                        Game_Controller.Instance.ref_GP_Handler.GameFailed();
                        // Freezing X and Y position and Z rotation keeps the fallen body where it landed.
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
                    }
                    else
                    {
                        // A success in endless mode counts the landing, calls EndLess_Called and
                        // removes this object; otherwise GameCompleted ends the level and the
                        // object stays.
                        if(Game_Controller.Instance.ref_GP_Handler.is_Endless)
                        {
                            Game_Controller.Instance.ref_GP_Handler.Endless_Walker_Counter++;
                            Game_Controller.Instance.ref_GP_Handler.EndLess_Called();
                            Destroy(gameObject);
                        }
                        else
                        {
                            Game_Controller.Instance.ref_GP_Handler.GameCompleted();
                        }
                    }
                    break;
                case Flying_Type.five:
                    if (remaining_child <= 1) // if at most 1 child is tied, he was reached
                    {
                        Game_Controller.Instance.ref_GP_Handler.GameFailed();
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
                    }
                    else
                    {
                        if (Game_Controller.Instance.ref_GP_Handler.is_Endless)
                        {
                            Game_Controller.Instance.ref_GP_Handler.Endless_Walker_Counter++;
                            Game_Controller.Instance.ref_GP_Handler.EndLess_Called();
                            Destroy(gameObject);
                        }
                        else
                        {
                            Game_Controller.Instance.ref_GP_Handler.GameCompleted();
                        }
                    }
                    break;
                case Flying_Type.seven:
                    if (remaining_child <= 2) // if at most 2 child is tied, he was reached
                    {
                        Game_Controller.Instance.ref_GP_Handler.GameFailed();
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
                    }
                    else
                    {
                        if (Game_Controller.Instance.ref_GP_Handler.is_Endless)
                        {
                            Game_Controller.Instance.ref_GP_Handler.Endless_Walker_Counter++;
                            Game_Controller.Instance.ref_GP_Handler.EndLess_Called();
                            Destroy(gameObject);
                        }
                        else
                        {
                            Game_Controller.Instance.ref_GP_Handler.GameCompleted();
                        }
                    }
                    break;
                case Flying_Type.nine:
                    // Worked case for nine: arriving with 4 children succeeds, while arriving with
                    // 3, still flying at D_speed, calls GameFailed.
                    if (remaining_child <= 3) // if at most 3 child is tied, he was reached
                    {
                        Game_Controller.Instance.ref_GP_Handler.GameFailed();
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
                    }
                    else
                    {
                        if (Game_Controller.Instance.ref_GP_Handler.is_Endless)
                        {
                            Game_Controller.Instance.ref_GP_Handler.Endless_Walker_Counter++;
                            Game_Controller.Instance.ref_GP_Handler.EndLess_Called();
                            Destroy(gameObject);
                        }
                        else
                        {
                            Game_Controller.Instance.ref_GP_Handler.GameCompleted();
                        }
                    }
                    break;
            }
        }

        // Setting parent to null detaches the hit arrow, so if it was parented under this object
        // it no longer adds to transform.childCount; hiding its mesh makes it vanish without
        // destroying it.
        if (other.gameObject.tag == "arrow")
        {
            other.gameObject.transform.parent = null;
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }


    }



}

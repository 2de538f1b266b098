/*
 * Spawns Resources prefabs by name at offsets from this object. Lane codes R, M and L give a row
 * of pickups, and MI, RI, LE, LR and RL give one or two rows of breakables. Set_Value sets the
 * offsets, converts them to world coordinates and runs both spawn loops, which share and advance
 * the position fields. Once enabled, the component removes itself after about one second.
 */
using System.Collections.Generic;
using UnityEngine;

public class Container_Properties : MonoBehaviour
{
    private GameObject PickUp_Object;
    private string PickUp_Name;
    private float z_Val;
    private float x_Val;
    private float y_Val;
    private bool z_;
    private bool x_;
    private bool y_;
    private int breakAble_Count;
    private static Dictionary<string, int> lookup;

    /// <summary>
    /// pU_Value is the pickup count; the breakable layouts force it to 0, so they spawn no pickups.
    /// </summary>
    public void Set_Value(string pU_pos, string pU_Name, int pU_Value)
    {
        PickUp_Name = pU_Name;

        switch (pU_pos)
        {
            case "R":
                x_Val = 2.1f;
                y_Val = .8f;
                breakAble_Count = 0;
                break;
            case "M":
                x_Val = 0;
                y_Val = .8f;
                breakAble_Count = 0;
                break;
            case "L":
                x_Val = -2.1f;
                y_Val = .8f;
                breakAble_Count = 0;
                break;

            case "MI":
                y_Val = .1f;
                pU_Value = 0;
                z_Val = 10;
                x_Val = 0;
                z_ = true;
                x_ = false;
                breakAble_Count = 3;
                break;
            case "RI":
                x_Val = 2.0f;
                y_Val = .1f;
                pU_Value = 0;
                z_Val = 8;
                z_ = true;
                x_ = false;
                breakAble_Count = 3;
                break;
            case "LE":
                x_Val = -2.0f;
                y_Val = .1f;
                pU_Value = 0;
                z_Val = 8;
                z_ = true;
                x_ = false;
                breakAble_Count = 3;
                break;
            case "LR":
                x_Val = -2.0f;
                y_Val = .1f;
                pU_Value = 0;
                z_Val = 8;
                z_ = true;
                x_ = true;
                breakAble_Count = 6;
                break;
            case "RL":
                x_Val = -2.0f;
                y_Val = .1f;
                pU_Value = 0;
                z_Val = 8;
                z_ = true;
                x_ = true;
                breakAble_Count = 6;
                break;
        }

        // The lane cases leave z_Val untouched, so rows start at the spawner's z plus its old
        // value. Example: code M, pU_Value 3, spawner z 50, z_Val 0 gives pickups at z 52, 54, 56.
        z_Val = gameObject.transform.position.z + z_Val;
        x_Val = gameObject.transform.position.x + x_Val;
        y_Val = gameObject.transform.position.y + y_Val;

        for (int i = 0; i < pU_Value; i++)
        {
            Instantiate_Obj();
        }

        for (int i = 0; i < breakAble_Count; i++)
        {
            Instantiate_BreakAbles();


            // One row. Example: RI with the spawner at the origin gives breakables at x 2 and z 8,
            // 11.7, 15.4.
            if (z_ && !x_)
            {
                z_Val += 3.7f;
            }
            else if (z_ && x_)
            {
                // LR and RL give two rows: with the spawner at the origin, x -2 at z 8, 11.7,
                // 15.4, then x 2 at the same z values.
                z_Val += 3.7f;
                // After three breakables, the second row restarts at spawner z + 8 and spawner
                // x + 2.0.
                if (i == 2)
                {
                    z_Val = 8;
                    x_Val = gameObject.transform.position.x + 2.0f;
                    z_Val = gameObject.transform.position.z + z_Val;
                }
            }
        }
    }


    void OnEnable()
    {
        // Destroy_ first runs after 1 s and then every 0.5 s; it removes a Container_Properties
        // component, not the GameObject, so spawned objects remain.
        InvokeRepeating("Destroy_", 1.0f, .5f);
    }

    void Destroy_()
    {
        Destroy(GetComponent<Container_Properties>());
    }

    void Instantiate_Obj()
    {
        try
        {
            // If the named resource is missing, Instantiate throws; the exception is logged and
            // z_Val still advances.
            PickUp_Object = Instantiate(Resources.Load(PickUp_Name) as GameObject, transform.position, transform.rotation);
            PickUp_Object.name = PickUp_Name;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        z_Val = z_Val + 2;

        if (PickUp_Object)
        {
            PickUp_Object.transform.position = new Vector3(x_Val, y_Val, z_Val);

            // Integer Random.Range excludes the upper bound, so this is a 1 in 4 chance, applied
            // only to pickups named C.
            if (Random.Range(1, 5) == 2)
                if (PickUp_Name.Equals("C"))
                {
                    PickUp_Object.transform.localScale = Vector3.one;
                    PickUp_Object.tag = "CoinLarge";
                }
        }
    }

    void Instantiate_BreakAbles()
    {
        try
        {
            PickUp_Object = Instantiate(Resources.Load(PickUp_Name) as GameObject, transform.position, transform.rotation);
            PickUp_Object.name = PickUp_Name;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
        if (PickUp_Object)
            PickUp_Object.transform.position = new Vector3(x_Val, y_Val, z_Val);
    }
}

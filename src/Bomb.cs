/*
 * When the bomb hits anything but "PlayerObj", it spawns bombBz, damages each "Gangsters" or
 * "Zombie" object within the selected grenade's range, pushes all but "Boss(Clone)" away and
 * upward, then destroys itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
    public GameObject bombBz;
    private bool bDestroyed;
    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
    }


    void OnCollisionEnter(Collision collision)
    {
        if ("PlayerObj".Equals(collision.gameObject.name)) return;
        // bDestroyed stops a second collision from exploding again before the object is gone.
        if (!bDestroyed)
        {
            Instantiate(bombBz, transform.position, Quaternion.identity);
            bDestroyed = true;
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Gangsters");
            ApplyDamageObjs(gos);
            gos = GameObject.FindGameObjectsWithTag("Zombie");
            ApplyDamageObjs(gos);

            DestroyObject(this.gameObject);
        }
    }
    void ApplyDamageObjs(GameObject[] objs)
    {
        foreach (GameObject go in objs)
        {
            float dis = Vector3.Distance(go.transform.position, this.transform.position);
            // The range is row 2 of GrenadeCP at the column of the currently selected grenade.
            int range = GameData.GrenadeCP[2, GameData.curSelectedProps[(int)PropsClassify.Grenade]];
            if (dis <= range)
            {
                
                Vector3 dir = Vector3.Normalize(go.transform.position - this.transform.position);
                // y becomes the larger of |x| and |z|, so (0.6, 0, 0.8) gives (0.6, 0.8, 0.8) and
                // lifts the target.
                if (Mathf.Abs(dir.z) > Mathf.Abs(dir.x))
                {
                    dir.y = Mathf.Abs(dir.z);
                }
                else
                {
                    dir.y = Mathf.Abs(dir.x);
                }
                
                go.SendMessage("ApplyDamage", false);
                if (!"Boss(Clone)".Equals(go.name))
                {
                    Rigidbody rigT = go.GetComponent<Rigidbody>();
                    if (rigT == null)
                    {
                        // A target without a Rigidbody gets one so that the push can be applied.
                        rigT = go.AddComponent("Rigidbody") as Rigidbody;
                    }
                    rigT.mass = 10;
                    // The force falls with distance: at 4 units it is dir * 5000 * 6 * 0.1 = dir *
                    // 3000.
                    go.rigidbody.AddForce(dir * 5000 * (10 - dis) * 0.1f);
                    
                }


            }

        }
    }
}

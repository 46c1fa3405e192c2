/*
 * On start, plays one random clip at this position, then spawns Num copies of Prefab scattered
 * nearby, each destroyed after LifeTimeObject seconds, scaled, and given a random push if it has a
 * rigidbody.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour {
    public Vector3 Force;
    public GameObject Prefab;
    public int Num;
    public AudioClip[] Sounds;
    public bool RandomScale;
    public int Scale = 20;
    public float LifeTimeObject = 2.0f;

    // Use this for initialization
    void Start () {
        if (Sounds.Length > 0) {
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)],transform.position);
        }



        if (Prefab)
        {
            for (int i = 0; i < Num; i++)
            {
                // The integer Range excludes its max, so x and z fall in -1.0..0.9 and y in
                // -1.0..1.9, in steps of 0.1.
                Vector3 position = new Vector3(Random.Range(-10, 10), Random.Range(-10, 20), Random.Range(-10, 10)) / 10;

                GameObject o = (GameObject)Instantiate(Prefab, transform.position + position, transform.rotation);
                Destroy(o, LifeTimeObject);

                float sc = Scale;

                // randomscale
                if (RandomScale)
                {
                    // The integer Range excludes Scale, so Scale 20 gives 1..19.
                    sc = Random.Range(1, Scale);
                }

                // apply scale
                if (sc > 0)
                {
                    o.transform.localScale = new Vector3(sc, sc, sc);
                }

                if (o.rigidbody)
                {
                    // Each component is uniform within ±Force on its axis, so a zero component
                    // gives no push on that axis.
                    Vector3 f = new Vector3(Random.Range(-Force.x, Force.x),
                        Random.Range(-Force.y, Force.y),
                        Random.Range(-Force.z, Force.z));
                    o.rigidbody.AddForce(f);
                }
            }
        }


       
    
    
    }
}

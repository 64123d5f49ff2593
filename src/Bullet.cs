/*
 * Handles a projectile's impacts: it lives at most eight seconds, and on each collision it picks
 * effects and consequences by the tag of what it hit. Enemy hits spawn blood and call death on the
 * enemy's AI component. Vehicle hits add to a shared count that blows the vehicle up. Ground,
 * concrete and wood hits spawn short-lived debris. The bullet is destroyed on every hit except one
 * on an object tagged player.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    public GameObject BloodEffect;

    public GameObject dirtEffect;
    public GameObject concreteEffect;
    public GameObject woodenEffect;

    private GameObject explosioneffect;
    private GameObject dirtImpact;
    private GameObject concreteImpact;
    private GameObject woodenImpact;
    public GameObject prefebexplosion;


    void Start()
    {
        // A delayed Destroy caps the lifetime even if the bullet never touches anything.
        Destroy(gameObject, 8.0f);
    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision hit)
    {
        print(hit.gameObject.name);
        if (hit.gameObject.tag == "rifleenemy")
        {
            // Only the first contact point places the effect.
            ContactPoint contact = hit.contacts[0];
            GameObject blood = (GameObject)Instantiate(BloodEffect, contact.point, transform.rotation);
            // Destroy is deferred to the end of the frame, so the rest of this method still runs;
            // the enemy needs a MovingEnemiesAI component or the call below throws.
            Destroy(gameObject);
            Destroy(blood, 1.2f);
            hit.gameObject.GetComponent<MovingEnemiesAI>().death();

        }
        if (hit.gameObject.tag == "staticenemy")
        {
            ContactPoint contact = hit.contacts[0];
            GameObject blood = (GameObject)Instantiate(BloodEffect, contact.point, transform.rotation);
            Destroy(gameObject);
            Destroy(blood, 1.2f);
            hit.collider.gameObject.GetComponent<postenemyAI>().death();

        }

        if (hit.collider.gameObject.tag == "vehicle")
        {
            // The counter is a static field on firebutton, so hits from every bullet add to the
            // same total.
            firebutton.bullethitvehicle++;
        }

        // While the shared count is 10 or more, every vehicle hit spawns an explosion and removes
        // the vehicle 0.21 s later; for example, the 9th hit only counts and the 10th explodes.
        if (hit.collider.gameObject.tag == "vehicle" && firebutton.bullethitvehicle >= 10)
        {
            ContactPoint contact = hit.contacts[0];
            explosioneffect = Instantiate(prefebexplosion, contact.point, transform.rotation) as GameObject;

            Destroy(hit.gameObject, 0.21f);
        }


        if (hit.collider.gameObject.tag == "Terrain")
        {
            ContactPoint contact = hit.contacts[0];
            // The effect is raised 0.4 units above the contact point and removed after 0.21 s;
            // concrete and wood do the same.
            dirtImpact = Instantiate(dirtEffect, contact.point + new Vector3(0, 0.4f, 0), transform.rotation) as GameObject;
            Destroy(dirtImpact, 0.21f);
        }

        if (hit.collider.gameObject.tag == "concrete")
        {
            ContactPoint contact = hit.contacts[0];
            concreteImpact = Instantiate(concreteEffect, contact.point + new Vector3(0, 0.4f, 0), transform.rotation) as GameObject;
            Destroy(concreteImpact, 0.21f);
        }

        if (hit.collider.gameObject.tag == "wood")
        {
            ContactPoint contact = hit.contacts[0];
            woodenImpact = Instantiate(woodenEffect, contact.point + new Vector3(0, 0.4f, 0), transform.rotation) as GameObject;
            Destroy(woodenImpact, 0.21f);
            Destroy(gameObject);
        }

        else
        {
            // The else pairs only with the wood test, so any hit not tagged wood or player,
            // whether enemy, vehicle, terrain or concrete, also destroys the bullet here.
            if (hit.gameObject.tag != "player")
            {
                Destroy(gameObject);

            }
        }




    }
}

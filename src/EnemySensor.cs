/*
 * isFired is true while a collider enters or stays in this trigger and false after one exits;
 * BaseEnemy reads and clears it.
 */
using UnityEngine;

public class EnemySensor : MonoBehaviour {
    public bool isFired = false;
    void OnTriggerEnter(Collider other)
    {
        isFired = true;
    }

    void OnTriggerStay(Collider other)
    {
        isFired = true;
    }

    void OnTriggerExit(Collider other)
    {
        isFired = false;
    }
}

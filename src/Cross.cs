/*
 * When collected, starts the Mision found on the parent object, then destroys itself. Start must
 * have looked up the Mision first.
 */
using UnityEngine;

public class Cross : CollectableItem
{

    private Animator coinAnimator;
    public GameObject parent;
    private Mision mision;

    // Use this for initialization
    void Start()
    {
        mision = parent.GetComponent<Mision>();
    }

    protected override void colleced()
    {
        base.colleced();
        /* COUNTERS */
        mision.startMision();

        Destroy(this.gameObject);
    }
}

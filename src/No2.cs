/*
 * Destroys its own object when huy is called.
 */
using UnityEngine;

public class No2 : MonoBehaviour {

    private void huy()
    {
        Destroy(gameObject);
    }
}

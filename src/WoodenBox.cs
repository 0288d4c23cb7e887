/*
 * Acts as a crate: when a stickman part hits it, it opens the crate panel with a random amount and
 * hides itself.
 */
using UnityEngine;

public class WoodenBox : FloatingObject {

    void OnCollisionEnter(Collision other)
    {
        StickmanPart part = other.gameObject.GetComponent<StickmanPart>();
        if(part)
        {
            if(GameplayController.instance != null)
            {
                // Integer Random.Range excludes its maximum, so the amount is between 10 and 20.
                GameplayController.instance.IngameUI.CrateUI.Show(Random.Range(10, 21));
            }
            // The box is hidden even when no gameplay controller exists.
            gameObject.SetActive(false);
        }
    }
}

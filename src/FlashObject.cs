/*
 * Flashes the assigned sprite red and back to white three times, 0.025 seconds per color, in a
 * coroutine started by Flash; with no sprite assigned, the routine ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlashObject : MonoBehaviour
{
    public SpriteRenderer sprite;
    private float flashDelay = 0.025f;
    private int timesToFlash = 3;

    public void Flash()
    {
      StartCoroutine(FlashRoutine());
    }

    IEnumerator FlashRoutine()
    {
      if(sprite != null)
      {
        for(int i = 1; i <= timesToFlash; i++)
        {
          sprite.color = Color.red;
          yield return new WaitForSeconds(flashDelay);
          sprite.color = Color.white;
          yield return new WaitForSeconds(flashDelay);
        }
      }
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles a ball image through seven colour sprites, one per second, for as long as the coroutine
/// runs.
/// </summary>
public class RainbowButton : MonoBehaviour
{
    //Create 7 Sprites (1 for each ball color)
    [SerializeField] private Sprite redBall, orangeBall, yellowBall, greenBall, blueBall, purpleBall, violetBall;

    //Create a gameObject that shows the Sprites
    [SerializeField] private GameObject rainbowBall;
 	
    /// <summary>
    /// Stopping first keeps repeated calls from stacking several sequences; the string form is
    /// needed because StopCoroutine by name only stops coroutines started by name.
    /// </summary>
    public void RainbowButtonColors()
    {
        //Stop the rainbow coroutine (starts over)
        StopCoroutine("RainbowSequence");

        //If the rainbowball is visible
        if (rainbowBall.activeSelf == true)
	        StartCoroutine ("RainbowSequence");
    }

    /// <summary>
    /// Never ends on its own: i is reset at 7 and then incremented to 1, so red shows once per lap
    /// at index 7 and index 0 is only used on the first pass.
    /// </summary>
    IEnumerator RainbowSequence()
    {
        //Array of the sprites
        Sprite[] Colors = new Sprite[] { redBall, orangeBall, yellowBall, greenBall, blueBall, purpleBall, violetBall,
         redBall };

        //Loop through the array (over and over)
        for (int i = 0; i < 8; i++)
        {
            //Switch the rainbow ball to the current sprite
            rainbowBall.GetComponent<Image>().sprite = Colors[i];

            //Once the array reaches Red again, reset "i"
            if (i == 7)
                i = 0;

            //Every 1 seconds, change to the next sprite (over and over)
            yield return new WaitForSeconds(1);
        }
    }
}

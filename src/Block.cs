using System.Collections;
using Breakout;
using Breakout.Config;
using UnityEngine;
using Breakout.Game;

/// <summary>
///     Klassen som representerer klossen (Block).
/// </summary>
[RequireComponent(typeof(Breakout.VolumeAdjust))]
[RequireComponent(typeof(Animation))]
public class Block : MonoBehaviour
{
    /// <summary>
    ///     Liste over power-ups som er mulig å få.
    /// </summary>
    public PowerUp[] powerupList;

    // One generator for all blocks, so blocks broken in the same tick do not draw the same pick.
    private static System.Random randomtall = new System.Random();
    
    // Kollisjonshderingsmetoden (treffer ikke ballen -> ingenting skjer)
    void OnCollisionEnter(Collision c)
    {
         // Bare adle med ballen, alt annet spiller ingen rolle.
		if (string.Compare(c.gameObject.tag, "Ball") != 0)
        { 				 
            return;
        }
		
        // The sound plays on contact. Scoring and removal wait until the ball leaves.
        VolumeAdjust va = gameObject.GetComponent<VolumeAdjust>(); 
        va.play();
    }

    //Hva som skjer når ballen treffer (spilles når treffet avsluttes)
    IEnumerator OnCollisionExit(Collision c)
    {
        // Bare adle med ballen, alt annet spiller ingen rolle.
        if (c.gameObject.tag != "Ball" || GameConfig.gameState != GameState.PLAYING) 
            yield break;

        // Turned off first, so the same block cannot be hit and scored again while it animates.
        GetComponent<Collider>().enabled = false;

        Ball b = c.gameObject.GetComponent<Ball>();
        // Points go to the owner of the ball. Outside versus mode, updateBlockScore credits every
        // hit to player1score.
        GameManager.updateBlockScore(b.player);

        dropPowerup();
        GetComponent<Animation>().Play();
        // Waits for the length of the "Woggle" clip, so the Animation needs a clip with that name.
        yield return new WaitForSeconds(GetComponent<Animation>()["Woggle"].length);

        //Make sure renderer is off before we try to take it away
        GetComponent<Renderer>().enabled = false;
        // Until this runs, the block still has its tag, so GameManager.checkBlocks ends the level
        // only after the last animation.
        Destroy(gameObject);
    }
    
    /// <summary>
    ///     Slipper en tilfeldig power-up der klossen var.
    /// </summary>
    private void dropPowerup()
    {
        if (powerupList.Length == 0) return;

        // The upper bound of Next is exclusive, so any entry in the list can be picked.
        int powerUpNr = randomtall.Next(0, powerupList.Length);
		
		// Tid og One up-powerup'ene er ikke tilgjengelige i 2-player vs modus (fordelaktig)
		if (GameConfig.gameMode == GameMode.TWO_PLAYER_VS)
		{
			if (powerupList[powerUpNr].powerUpType == PowerUp.PowerupType.EXTRA_TIME || 
				powerupList[powerUpNr].powerUpType == PowerUp.PowerupType.ONE_UP)
			{
				// In versus mode, drawing one of these types drops nothing rather than drawing
				// again.
				return;
			}
		}
		
        PowerUp pu = Instantiate(powerupList[powerUpNr]);
        pu.transform.position = transform.position;
		
    }
}

/*
 * Fades a RawImage by moving its alpha from alphaStart toward alphaTarget over a given number of
 * seconds, and can load a scene when the target is reached. fadeOut and fadeIn only set the
 * starting alpha, the per-second speed, the direction flag and the scene name. Update then does
 * the work each frame: it writes the alpha to the image as a white colour, checks whether the
 * target has been crossed, and otherwise steps the alpha by deltaTime times speed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

namespace Breakout.GUI
{
    /// <summary>
    ///     Brukes til ulike fade-effekter, både fade inn og ut.
    /// </summary>
    public class Fade : MonoBehaviour
    {
        public RawImage texture;
        public float alphaStart;
        public float alphaTarget;
        public bool fadeOutOnStart;
        
        private float currentAlpha;
        private float speed;
        private bool fadeUt;
        private bool fadeInn;
        private string loadLevel;
        
        void Start()
        {
            if (fadeOutOnStart)
            {
                // A scene-start fade of 0.75 seconds that loads nothing.
                fadeOut(.75f, null);
            }
        }
        
        void Update()
        {
            // Idle until a direction flag is set; both flags are cleared at the target, so the
            // image keeps its last alpha.
            if (!fadeInn && !fadeUt) return;
            
            Color c = new Color(1f, 1f, 1f, currentAlpha);
            texture.color = c;
            
            if (fadeUt)
            {
                // With alphaStart 1, alphaTarget 0 and time 0.75, speed is about 1.33 per second.
                // Using <= means an overshoot below the target still ends the fade.
                if (currentAlpha <= alphaTarget)
                {
                    fadeInn = false;
                    fadeUt = false;
                    if (loadLevel != null)
                    {
                        // Runs once per fade because the flags are cleared first; a null level
                        // only changes the image.
                        SceneManager.LoadSceneAsync(loadLevel);
                    }
                    return;
                }
                currentAlpha -= Time.deltaTime * speed;
            }
            else if (fadeInn)
            {
                if (currentAlpha >= alphaTarget)
                {
                    fadeInn = false;
                    fadeUt = false;
                    if (loadLevel != null)
                    {
                        SceneManager.LoadSceneAsync(loadLevel);
                    }
                    return;
                }
                currentAlpha += Time.deltaTime * speed;
            }
        }
        
        public void fadeOut(float time, string level = null)
        {
            currentAlpha = alphaStart;
            // This is the alpha distance per second, so the fade lasts about the given time.
            speed = (alphaStart - alphaTarget) / time;
            fadeUt = true;
            fadeInn = false;
            loadLevel = level;
        }
        
        public void fadeIn(float time, string level = null)
        {
            currentAlpha = alphaStart;
            speed = (alphaTarget - alphaStart) / time;
            fadeUt = false;
            fadeInn = true;
            loadLevel = level;
        }
    }
}

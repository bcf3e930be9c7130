/*
 * A tappable balloon that pops once. Its first tap, or reaching a height above the top of the
 * camera view, plays a random pop sound and flips the enabled state of each listed script.
 * Disabling the balloon notifies the gameboard and destroys it.
 */
using UnityEngine;
using Princess;

namespace Utils
{
    public class BalloonController : Tap
    {
        public GeneralGameboardFunctions gameboardFunctions;
        [SerializeField] private MonoBehaviour[] scriptsToChange;
        [SerializeField] private SpriteRenderer balloonRenderer;
        [SerializeField] private AudioAsset[] popSounds;

        private bool tapped;
        private float topOfScreen;

        private void Start()
        {
            // The viewport top in world space, minus the sprite's half-height, is where the
            // balloon's top edge meets the screen edge; the + 2 raises the pop line further.
            // Example: a top of 5 with extents 0.5 gives 6.5.
            topOfScreen = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0)).y - balloonRenderer.bounds.extents.y + 2;
        }

        void OnDisable()
        {
            Remove();
        }

        protected override void OnTap()
        {
            // tapped makes the pop one-shot, because Update keeps calling OnTap while the balloon
            // stays above the line.
            if (!tapped)
            {
                PlayLeSound();
                for (int i = 0; i < scriptsToChange.Length; i++)
                {
                    if (scriptsToChange[i].enabled == true)
                    {
                        scriptsToChange[i].enabled = false;
                    }
                    else
                    {
                        scriptsToChange[i].enabled = true;
                    }
                }

                tapped = true;
            }

        }

        protected override void Update()
        {
            base.Update();
            if (transform.position.y >= topOfScreen)
            {
                OnTap();
            }
        }

        private void Remove()
        {
            gameboardFunctions.BalloonPopped();
            gameObject.SetActive(false);
            Destroy(gameObject);
        }

        protected void PlayLeSound()
        {
            int randomNumber = UnityEngine.Random.Range(0, popSounds.Length);
            // Uses the audioManager inherited from Tap; popSounds must hold at least one entry.
            audioManager.Play(popSounds[randomNumber], false);
        }
    }
}

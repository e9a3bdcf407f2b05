using UnityEngine;

namespace World {
    public class RegionAIBuilding : WorldBuilding {

        public GeekSprite pointsDisplay;

        public void SetPoints(int i)
        {
            // Example: 7 gives crop width 0.7 in green. Values below 5 are red, and 0 hides the
            // display.
            i = Mathf.Clamp(i, 0, 10);

            float progress = i/10f;
            pointsDisplay.config.crop.width = progress;
            pointsDisplay.config.color = i < 5?Color.red:Color.green;
            pointsDisplay.RegenerateMesh();

            pointsDisplay.gameObject.SetActive(i > 0);
            
        }
    }
}

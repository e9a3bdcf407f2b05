/*
 * Shows a region AI building's points from 0 to 10 as a bar. For example, 7 points gives a
 * 0.7-wide green bar, 4 a red one, and 0 hides it.
 */
using UnityEngine;

namespace World {
    public class RegionAIBuilding : WorldBuilding {

        public GeekSprite pointsDisplay;

        public void SetPoints(int points)
        {
            points = Mathf.Clamp(points, 0, 10);

            float progress = points/10f;
            pointsDisplay.config.crop.width = progress;
            pointsDisplay.config.color = points < 5?Color.red:Color.green;
            pointsDisplay.RegenerateMesh();

            pointsDisplay.gameObject.SetActive(points > 0);
            
        }
    }
}

/*
 * Runs in edit mode as well as play mode and recomputes every frame the ratings each side would
 * have after a win or a loss, from the two input ratings and three tunable exponents, exposing the
 * four results as public fields.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RatingCalcTest : MonoBehaviour {	
    public float attackerRating;
    public float defenderRating;	
	
	private float total;
	private float diff;
	private float adjGain;
	private float AttackerPool;
	private float DefenderPool;
	private float multi;
	private float attackerDif;
	private float defenderDif;	
	private float AttackerGain;
	private float AttackerLoss;
	private float DefenderGain;
	private float DefenderLoss;
	
	public float attackerRatingWinResult;
	public float defenderRatingWinResult;
	public float attackerRatingLoseResult;
	public float defenderRatingLoseResult;

    public float FallOff = 0.4f;
    public float GainFallOff = 0.7f;
    public float DiffFallOff = 0.5f;
	
	private void Update () {
        // Clamping to at least 1 keeps the divisions below from dividing by zero and the powers on
        // positive bases; it also rewrites the inspector values.
        attackerRating = Mathf.Max(1, attackerRating);
        defenderRating = Mathf.Max(1, defenderRating);

		total = attackerRating + defenderRating;
		diff = Mathf.Abs(attackerRating - defenderRating);
		// This equals diff / total: 0 for equal ratings, nearing 1 as they diverge. With 100
		// against 100 every gain and loss is 0, so the +1 below gives 101 and 99.
		adjGain = 1 + ((diff - total) / (total));

		AttackerPool = Mathf.Pow(attackerRating, GainFallOff);
		DefenderPool = Mathf.Pow(defenderRating, GainFallOff);

		multi = Mathf.Pow(total, FallOff);
		// Algebraically this is 1 / total^FallOff, so the scale shrinks as the combined rating
		// grows.
		multi = 1 - ((multi - 1) / multi);
		attackerDif = Mathf.Abs((attackerRating - defenderRating) / attackerRating);
		defenderDif = Mathf.Abs((defenderRating - attackerRating) / defenderRating);

        attackerDif = Mathf.Pow(attackerDif, DiffFallOff);
        defenderDif = Mathf.Pow(defenderDif, DiffFallOff);
	
		AttackerGain = attackerDif * adjGain * (DefenderPool * multi);
		DefenderGain = defenderDif * adjGain * (AttackerPool * multi);
		AttackerLoss = defenderDif * adjGain * (AttackerPool * multi);
		DefenderLoss = attackerDif * adjGain * (DefenderPool * multi);

		attackerRatingWinResult = attackerRating + Mathf.Round(AttackerGain + 1);
        attackerRatingLoseResult = Mathf.Max(1, attackerRating - Mathf.Round(AttackerLoss + 1));
        defenderRatingWinResult = defenderRating + Mathf.Round(DefenderGain + 1);
        defenderRatingLoseResult = Mathf.Max(1, defenderRating - Mathf.Round(DefenderLoss + 1));
	}
}

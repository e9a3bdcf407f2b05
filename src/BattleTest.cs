/*
 * Runs a turn-based battle between two inspector-edited lists of unit stacks and shows the result
 * as text in the editor GUI. OnGUI calls Process twice, once as set up and once with the two lists
 * swapped, and draws the string fields each run fills before the next run overwrites them. Process
 * copies each stack and turns its count from oil into units. It orders the copies by next attack
 * time, then plays turns: it picks a firing stack by TurnMode and a living enemy target, and
 * applies kills from GetKills in the order ReturnFireMode sets. Unit stats come from settings,
 * matched by type through Get.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
public class BattleTest : MonoBehaviour {
    /// <summary>
    /// Turn-by-turn battle report, rebuilt on each Process call; GetKills also appends to it.
    /// </summary>
    private string log;
    /// <summary>
    /// Which side and type fired on each turn, in firing order.
    /// </summary>
    private string turns;

    /// <summary>
    /// Starting oil value and unit counts per side, taken before any turn.
    /// </summary>
    private string defenderslog;
    private string attackerslog;

    /// <summary>
    /// The same summary for the survivors once the battle loop ends.
    /// </summary>
    private string defendersRemaininglog;
    private string attackersRemaininglog;

    [System.Serializable]
    public class UnitTest {
        public enum Type {
            LightTier1,
            LightTier2,
            LightTier3,

            HeavyTier1,
            HeavyTier2,
            HeavyTier3,

            AirTier1,
            AirTier2,
            AirTier3,
        }

        public Type type;
        /// <summary>
        /// In the inspector lists this is an oil amount; in the copies Process makes it is the
        /// number of units.
        /// </summary>
        public int count;

        [System.NonSerialized]
        public int damageLeft;
        [System.NonSerialized]
        public bool isAttacker;
        [System.NonSerialized]
        public int attacksMade;
        /// <summary>
        /// Starts at 1/speed and grows by 1/speed per shot, so in MultiFire a speed 80 stack fires
        /// twice for each shot of a speed 40 stack.
        /// </summary>
        [System.NonSerialized]
        public float nextAttack;

        public override string ToString() {
            return string.Format("[UnitTest type:{0} count:{1} attacker:{2}]", type, count, isAttacker);
        }
    }

    [System.Serializable]
    public class UnitSettings {
        public UnitTest.Type type;

        public int speed;
        public int attack;
        public int defense;
        public int oilCost;
        /// <summary>
        /// Multiplies both the attack power and the kill cap in GetKills.
        /// </summary>
        public int targets = 1;
    }

    public List<UnitSettings> settings = new List<UnitSettings>();

    public List<UnitTest> attackers = new List<UnitTest>();
    public List<UnitTest> defenders = new List<UnitTest>();

    /// <summary>
    /// Multipliers used in GetKills: attack when the firing unit counters its target, defense when
    /// the target counters the firing unit.
    /// </summary>
    public float effectiveAttackBonus = 1f;
    public float effectiveDefenseBonus = 1f;

    public enum ReturnFireMode {
        None,
        SameTime,
        After,
    }

    /// <summary>
    /// SameTime: the target fires back with its count from before the hit. After: it loses its
    /// casualties first and fires back with the survivors. None: no return fire.
    /// </summary>
    public ReturnFireMode returnFireMode = ReturnFireMode.SameTime;
    public bool useRemainingDamage;
    /// <summary>
    /// Breaks ties in nextAttack between the two sides; ties within one side are left to the sort.
    /// </summary>
    public bool defenderFaster;
    /// <summary>
    /// When set, targets come from the per-class preference tables; otherwise the first living
    /// enemy in battle order is hit.
    /// </summary>
    public bool usePreference;

    /// <summary>
    /// Single lets each stack fire once. MultiFire always picks the living unit with the earliest
    /// next attack. UntilDeath cycles through the starting order until one side is gone. Both stop
    /// early once no unit can change the battle any more.
    /// </summary>
    public enum TurnMode {
        Single,
        MultiFire,
        UntilDeath,
    }
    public TurnMode turnMode;

    /// <summary>
    /// Unity calls this when the component is added or reset, filling one settings entry per type:
    /// Air hits hardest but defends least, Heavy the reverse, Light is fastest.
    /// </summary>
    void Reset() {
        settings.Clear();
        settings.Add(new UnitSettings { type = UnitTest.Type.AirTier1, attack = 70, defense = 10, speed = 40, oilCost = 3 });
        settings.Add(new UnitSettings { type = UnitTest.Type.AirTier2, attack = 80, defense = 20, speed = 50, oilCost = 5 });
        settings.Add(new UnitSettings { type = UnitTest.Type.AirTier3, attack = 90, defense = 30, speed = 60, oilCost = 7 });
        settings.Add(new UnitSettings { type = UnitTest.Type.HeavyTier1, attack = 40, defense = 70, speed = 10, oilCost = 3 });
        settings.Add(new UnitSettings { type = UnitTest.Type.HeavyTier2, attack = 50, defense = 80, speed = 20, oilCost = 5 });
        settings.Add(new UnitSettings { type = UnitTest.Type.HeavyTier3, attack = 60, defense = 90, speed = 30, oilCost = 7 });
        settings.Add(new UnitSettings { type = UnitTest.Type.LightTier1, attack = 10, defense = 40, speed = 70, oilCost = 3 });
        settings.Add(new UnitSettings { type = UnitTest.Type.LightTier2, attack = 20, defense = 50, speed = 80, oilCost = 5 });
        settings.Add(new UnitSettings { type = UnitTest.Type.LightTier3, attack = 30, defense = 60, speed = 90, oilCost = 7 });
    }

    /// <summary>
    /// Appends a side's total oil value, count times oilCost summed over its stacks, then one line
    /// per stack. Oil lost to rounding in OilToCount is not counted back, so 33 AirTier1 show as 99
    /// oil rather than 100.
    /// </summary>
    void Log(List<UnitTest> units, ref string target) {
        int oilTotal = 0;
        units.ForEach(unit => {
            oilTotal += unit.count * Get(unit).oilCost;
        });

        target += "OilCost: " + oilTotal + "\n\n";
        foreach (var item in units) {
            target += item.type + ": " + item.count + "\n";
        }
    }

    /// <summary>
    /// Floors the oil amount over the type's oil cost: 100 oil of a type costing 3 gives 33 units.
    /// </summary>
    int OilToCount(UnitTest unit) {
        return Mathf.FloorToInt(unit.count / (float)Get(unit).oilCost);
    }

    void Process() {
        var all = new List<UnitTest>();
        log = "Battle:\n\n";

        turns = "Turns:\n\n";

        // Copies are built so the inspector lists keep their oil amounts between runs; speed 40
        // gives a first nextAttack of 0.025.
        attackers.ForEach(unit => all.Add(new UnitTest {
            count = OilToCount(unit),
            isAttacker = true,
            type = unit.type,
            nextAttack = 1 / (float)Get(unit).speed
        }));
        defenders.ForEach(unit => all.Add(new UnitTest {
            count = OilToCount(unit),
            type = unit.type,
            nextAttack = 1 / (float)Get(unit).speed
        }));

        defenderslog = "Defenders:\n";
        Log(all.FindAll(unit => !unit.isAttacker), ref defenderslog);

        attackerslog = "Attackers:\n";
        Log(all.FindAll(unit => unit.isAttacker), ref attackerslog);

        // Earliest nextAttack goes first; on a tie between sides the attacker goes first unless
        // defenderFaster is set. List.Sort is not stable, so same-side stacks with equal times may
        // come in any order.
        all.Sort((x, y) => {
            if (x == y)
                return 0;

            if (x.nextAttack == y.nextAttack)
                return x.isAttacker == y.isAttacker ? 0 : x.isAttacker ? (defenderFaster ? 1 : -1) : (defenderFaster ? -1 : 1);
            return x.nextAttack < y.nextAttack ? -1 : 1;
        });

        // Starts at -1 so the first increment lands on index 0.
        int i = -1;
        // The units that fired since a turn last changed a count or carried damage.
        var idle = new HashSet<UnitTest>();
        // Dead stacks keep their place with count 0 and the list never shrinks, so the loop only
        // ends through a break.
        while (all.Count > 0) {
            i++;

            // Re-sorting by the updated nextAttack and restarting from the top makes the earliest
            // living stack fire next.
            if (turnMode == TurnMode.MultiFire) {
                all.Sort((x, y) => {
                    if (x == y)
                        return 0;

                    if (x.nextAttack == y.nextAttack)
                        return x.isAttacker == y.isAttacker ? 0 : x.isAttacker ? (defenderFaster ? 1 : -1) : (defenderFaster ? -1 : 1);
                    return x.nextAttack < y.nextAttack ? -1 : 1;
                });

                i = 0;
            }

            // Single stops after one pass, while UntilDeath wraps round and keeps cycling, also when
            // no unit from i on is alive.
            if (i >= all.Count || turnMode == TurnMode.UntilDeath && all.FindIndex(i, unit => unit.count > 0) < 0) {
                if (turnMode != TurnMode.UntilDeath && turnMode != TurnMode.MultiFire)
                    break;

                i = 0;
            }

            UnitTest attacker = null;

            // Single takes the first living stack from i that has not fired yet. The other modes
            // take the first living stack from i and move i to it, so the next turn resumes after
            // it.
            for (int k = i; k < all.Count; k++) {
                if (all[k].count == 0) continue;
                if (turnMode == TurnMode.Single) {
                    if (all[k].attacksMade == 0) {
                        attacker = all[k];
                        break;
                    }
                } else {
                    attacker = all[k];
                    i = k;
                    break;
                }
            }

            // Reached when no living stack lies at or after i.
            if (attacker == null) {
                log += "No attackers remain. " + i + " / " + all.Count;
                break;
            }

            // attacksMade is only read in Single mode.
            attacker.attacksMade++;

            turns += (attacker.isAttacker ? "attackers " : "defenders ") + attacker.type + "\n";

            // With speed 40 this moves 0.025 to 0.05; only MultiFire re-sorts, so the other modes
            // keep the first order.
            attacker.nextAttack += 1 / (float)Get(attacker).speed;

            // FindAll builds a new list, so the preference sorts below reorder only this list, not
            // the battle order.
            var list = all.FindAll((unit) => unit.isAttacker != attacker.isAttacker && unit.count > 0);
            UnitTest target = null;

            if (attacker.type == UnitTest.Type.AirTier1 || attacker.type == UnitTest.Type.AirTier2 || attacker.type == UnitTest.Type.AirTier3) {
                if (usePreference) {
                    target = GetOptimalTargetForAir(list);
                } else {
                    target = list.Count >= 1 ? list[0] : null;
                }
            } else if (attacker.type == UnitTest.Type.LightTier1 || attacker.type == UnitTest.Type.LightTier2 || attacker.type == UnitTest.Type.LightTier3) {
                if (usePreference) {
                    target = GetOptimalTargetForLight(list);
                } else {
                    target = list.Count >= 1 ? list[0] : null;
                }
            } else if (attacker.type == UnitTest.Type.HeavyTier1 || attacker.type == UnitTest.Type.HeavyTier2 || attacker.type == UnitTest.Type.HeavyTier3) {
                if (usePreference) {
                    target = GetOptimalTargetForHeavy(list);
                } else {
                    target = list.Count >= 1 ? list[0] : null;
                }
            }

            // No living enemy means that side has been wiped out, which ends the battle.
            if (target == null) {
                log += (attacker.isAttacker ? "attackers " : "defenders ") + attacker.type + " has nothing to attack";
                break;
            }


            // Snapshots for the log line and for the idle check below.
            int targetCountBefore = target.count;
            int attackerCountBefore = attacker.count;
            int damageBefore = target.damageLeft + attacker.damageLeft;

            log += (attacker.isAttacker ? "attackers " : "defenders ") + attacker.type + "(" + attackerCountBefore + ") vs " + (target.isAttacker ? "attackers " : "defenders ") + target.type + "(" + targetCountBefore + ")";

            // Computed from both counts before any losses are applied.
            int kills = GetKills(attacker, target);

            // With After the target's losses land first, so GetKills(target, attacker) works with
            // the survivors and may return fewer kills.
            if (returnFireMode == ReturnFireMode.After) {
                target.count -= kills;
            }
            // With None the target does not fire back, so it carries no damage over to the attacker.
            int killsFromTarget = returnFireMode != ReturnFireMode.None ? GetKills(target, attacker) : 0;

            log += "\n" + (attacker.isAttacker ? "attackers " : "defenders ") + attacker.type + " killed " + kills + "/" + targetCountBefore;
            if (returnFireMode != ReturnFireMode.None) {
                log += "\n" + (target.isAttacker ? "attackers " : "defenders ") + target.type + " killed " + killsFromTarget + "/" + attackerCountBefore;
                attacker.count -= killsFromTarget;
            }
            // For SameTime and None the target's losses land only after return fire, so it fired
            // back at full strength.
            if (returnFireMode != ReturnFireMode.After) {
                target.count -= kills;
            }

            log += "\n";
            log += "\n";

            // A turn that changes no count and no carried damage leaves the battle as it was. Once
            // every living unit has had such a turn since the last change, the battle ends there.
            if (target.count != targetCountBefore || attacker.count != attackerCountBefore || target.damageLeft + attacker.damageLeft != damageBefore)
                idle.Clear();
            else
                idle.Add(attacker);
            // Single is left out of this check because it ends after one pass anyway.
            if (turnMode != TurnMode.Single && idle.Count == all.FindAll(unit => unit.count > 0).Count) {
                log += "No unit can change the battle any more";
                break;
            }
        }

        // Oil totals here come from the survivor counts only.
        defendersRemaininglog = "Defenders:\n";
        Log(all.FindAll(unit => !unit.isAttacker), ref defendersRemaininglog);

        attackersRemaininglog = "Attackers:\n";
        Log(all.FindAll(unit => unit.isAttacker), ref attackersRemaininglog);
    }

    /// <summary>
    /// Kills are total attack power over defense, capped by the target's count and by the
    /// attacker's count times targets. For example, with default stats and bonuses of 1, 33
    /// LightTier1 (attack 10) hit HeavyTier1 (defense 70) for power 330 and floor(330/70) = 4
    /// kills. With useRemainingDamage, 330 − 280 = 50 carries into the heavy stack; a second such
    /// hit raises it to 100, kills a fifth unit and leaves 30.
    /// </summary>
    public int GetKills(UnitTest a, UnitTest b) {
        // These hold the effective attack and defense values rounded to whole numbers, not just
        // the bonus factor.
        int attackerEffectiveBonus = Mathf.RoundToInt(Get(a).attack * (IEffective(a, b) ? effectiveAttackBonus : 1f));
        int defenderEffectiveBonus = Mathf.RoundToInt(Get(b).defense * (IEffective(b, a) ? effectiveDefenseBonus : 1f));

        int totalAttackPower = a.count * attackerEffectiveBonus * Get(a).targets;
        int totalMaxKills = a.count * Get(a).targets;

        int kills = Mathf.Min(b.count, Mathf.FloorToInt(totalAttackPower / (float)defenderEffectiveBonus));
        kills = Mathf.Min(kills, totalMaxKills);

        if (useRemainingDamage) {
            int remainingDamage = totalAttackPower - (kills * defenderEffectiveBonus);
            // Only damage that could still have killed within the caps carries over. One extra
            // unit dies each time the carried damage reaches one defense value, while one is left.
            int remainingKillCount = Mathf.Min(b.count - kills, totalMaxKills - kills);

            // Damage beyond what the remaining caps allow is dropped, for example when every
            // target unit is already dead.
            b.damageLeft += Mathf.Min(remainingKillCount * attackerEffectiveBonus, remainingDamage);

            // At most one extra unit dies per call; any further carried damage waits for later
            // hits.
            if (b.damageLeft >= defenderEffectiveBonus && kills < b.count) {
                log += "\n-- remaining damage killed extra unit";
                kills++;

                b.damageLeft -= defenderEffectiveBonus;
            }
        }

        return kills;
    }

    /// <summary>
    /// Counter cycle: Air beats Light, Light beats Heavy, Heavy beats Air; tier plays no part.
    /// </summary>
    public bool IEffective(UnitTest a, UnitTest b) {
        if (a.type == UnitTest.Type.AirTier1 || a.type == UnitTest.Type.AirTier2 || a.type == UnitTest.Type.AirTier3) {
            return b.type == UnitTest.Type.LightTier1 || b.type == UnitTest.Type.LightTier2 || b.type == UnitTest.Type.LightTier3;
        } else if (a.type == UnitTest.Type.LightTier1 || a.type == UnitTest.Type.LightTier2 || a.type == UnitTest.Type.LightTier3) {
            return b.type == UnitTest.Type.HeavyTier1 || b.type == UnitTest.Type.HeavyTier2 || b.type == UnitTest.Type.HeavyTier3;
        } else if (a.type == UnitTest.Type.HeavyTier1 || a.type == UnitTest.Type.HeavyTier2 || a.type == UnitTest.Type.HeavyTier3) {
            return b.type == UnitTest.Type.AirTier1 || b.type == UnitTest.Type.AirTier2 || b.type == UnitTest.Type.AirTier3;
        }
        return false;
    }

    /// <summary>
    /// Sorts the given list in place by preference, lowest value first, and returns its head, or
    /// null when it is empty. Air picks Light first, then Air, then Heavy, with the lower tier
    /// first within each class.
    /// </summary>
    UnitTest GetOptimalTargetForAir(List<UnitTest> list) {
        var prefs = new Dictionary<UnitTest.Type, int>();
        prefs.Add(UnitTest.Type.LightTier1, 0);
        prefs.Add(UnitTest.Type.LightTier2, 1);
        prefs.Add(UnitTest.Type.LightTier3, 2);
        prefs.Add(UnitTest.Type.HeavyTier1, 6);
        prefs.Add(UnitTest.Type.HeavyTier2, 7);
        prefs.Add(UnitTest.Type.HeavyTier3, 8);
        prefs.Add(UnitTest.Type.AirTier1, 3);
        prefs.Add(UnitTest.Type.AirTier2, 4);
        prefs.Add(UnitTest.Type.AirTier3, 5);

        list.Sort((x, y) => {
            if (x == y)
                return 0;

            return prefs[x.type].CompareTo(prefs[y.type]);
        });

        return list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// Heavy picks Air first, then Heavy, then Light.
    /// </summary>
    UnitTest GetOptimalTargetForHeavy(List<UnitTest> list) {
        var prefs = new Dictionary<UnitTest.Type, int>();
        prefs.Add(UnitTest.Type.LightTier1, 6);
        prefs.Add(UnitTest.Type.LightTier2, 7);
        prefs.Add(UnitTest.Type.LightTier3, 8);
        prefs.Add(UnitTest.Type.HeavyTier1, 3);
        prefs.Add(UnitTest.Type.HeavyTier2, 4);
        prefs.Add(UnitTest.Type.HeavyTier3, 5);
        prefs.Add(UnitTest.Type.AirTier1, 0);
        prefs.Add(UnitTest.Type.AirTier2, 1);
        prefs.Add(UnitTest.Type.AirTier3, 2);

        list.Sort((x, y) => {
            if (x == y)
                return 0;

            return prefs[x.type].CompareTo(prefs[y.type]);
        });

        return list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// Light picks Heavy first, then Light, then Air; each table puts the class it counters first
    /// and the class that counters it last.
    /// </summary>
    UnitTest GetOptimalTargetForLight(List<UnitTest> list) {
        var prefs = new Dictionary<UnitTest.Type, int>();
        prefs.Add(UnitTest.Type.LightTier1, 3);
        prefs.Add(UnitTest.Type.LightTier2, 4);
        prefs.Add(UnitTest.Type.LightTier3, 5);
        prefs.Add(UnitTest.Type.HeavyTier1, 0);
        prefs.Add(UnitTest.Type.HeavyTier2, 1);
        prefs.Add(UnitTest.Type.HeavyTier3, 2);
        prefs.Add(UnitTest.Type.AirTier1, 6);
        prefs.Add(UnitTest.Type.AirTier2, 7);
        prefs.Add(UnitTest.Type.AirTier3, 8);

        list.Sort((x, y) => {
            if (x == y)
                return 0;

            return prefs[x.type].CompareTo(prefs[y.type]);
        });

        return list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor, and it re-runs both battles on every
    /// GUI event, so the panels follow inspector changes.
    /// </summary>
    void OnGUI() {
        GUILayout.BeginHorizontal();



        Process();

        // Each panel must be drawn right after its Process call, since the next call overwrites
        // the same string fields.
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.TextArea(attackerslog);
        GUILayout.TextArea(defenderslog);

        GUILayout.TextArea(attackersRemaininglog);
        GUILayout.TextArea(defendersRemaininglog);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.TextArea(turns);
        GUILayout.TextArea(log);
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();


        // Swapping the lists makes the second run fight the same armies with roles reversed.
        var t = defenders;
        defenders = attackers;
        attackers = t;

        GUILayout.Space(30);

        Process();

        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.TextArea(attackerslog);
        GUILayout.TextArea(defenderslog);

        GUILayout.TextArea(attackersRemaininglog);
        GUILayout.TextArea(defendersRemaininglog);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.TextArea(turns);
        GUILayout.TextArea(log);
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();



        // Swapped back so the inspector lists keep their roles.
        t = defenders;
        defenders = attackers;
        attackers = t;



        GUILayout.EndHorizontal();





        var air = new UnitTest {
            type = UnitTest.Type.AirTier1,
            count = 100,
        };

        var light = new UnitTest {
            type = UnitTest.Type.LightTier1,
            count = 100,
        };

        var heavy = new UnitTest {
            type = UnitTest.Type.HeavyTier1,
            count = 100,
        };

        air.count = OilToCount(air);
        light.count = OilToCount(light);
        heavy.count = OilToCount(heavy);
    }

    /// <summary>
    /// Returns (kills − losses) / kills for a firing on b and b firing back: 4 kills and 2 losses
    /// give 0.5. With useRemainingDamage both calls also change damageLeft on the two units.
    /// </summary>
    float Ratio(UnitTest a, UnitTest b) {
        float kills = GetKills(a, b);
        float loss = GetKills(b, a);

        return (kills - loss) / kills;
    }

    /// <summary>
    /// Returns the first settings entry of the unit's type, or null if there is none, so every type
    /// in use needs an entry.
    /// </summary>
    UnitSettings Get(UnitTest t) {
        return settings.Find(unitSettings => unitSettings.type == t.type);
    }
}

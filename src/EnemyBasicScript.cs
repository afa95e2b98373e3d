using UnityEngine;

/// <summary>
/// Common base script of the enemies. TrialEnemy11BScript imports its statics and uses none of them,
/// so it holds no members yet.
/// </summary>
public class EnemyBasicScript : MonoBehaviour
{
}

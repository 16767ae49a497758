/*
 * Holds an EnemyMove reference set in the Inspector and has no behaviour.
 */
using UnityEngine;

public class AreaStop : MonoBehaviour
{
    public EnemyMove enemyMove;
}

/*
 * Holds a player type and index on a GameObject, set in the inspector.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public PlayerType playerType;
    public int playerIndex;
}

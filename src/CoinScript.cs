/*
 * A coin actor with no behavior of its own; the player recognises coins by the Coin tag.
 */
using UnityEngine;

public class CoinScript : ActorScript {
}

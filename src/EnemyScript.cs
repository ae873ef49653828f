/*
 * An enemy actor with no behavior of its own; circles and the player find it by the Enemy tag.
 */
using UnityEngine;

public class EnemyScript : ActorScript {

}

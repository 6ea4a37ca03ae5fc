/*
 * Uses BullyScript unchanged, so when idle it waits facing its starting direction.
 */
using UnityEngine;

public class LoaferScript : BullyScript
{
}

/*
 * Adds nothing to DefenceScript, so the fence keeps its base behaviour unchanged.
 */
using UnityEngine;

public class FenceController : DefenceScript {

}

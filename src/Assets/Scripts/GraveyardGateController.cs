/*
 * Adds nothing to DefenceScript; the gate takes all its behaviour from it.
 */
using UnityEngine;

public class GraveyardGateController : DefenceScript 
{	
}

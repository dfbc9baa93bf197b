/*
 * Behaves exactly as DefenceScript, which it extends without adding anything.
 */
using UnityEngine;

public class CounterController : DefenceScript {

}

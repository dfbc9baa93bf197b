/*
 * Adds nothing to DefenceScript, so it behaves just as that base class does.
 */
using UnityEngine;

public class SarcophagusController : DefenceScript {

}

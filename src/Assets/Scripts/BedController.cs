/*
 * Defence object with no behaviour beyond what DefenceScript provides.
 */
using UnityEngine;

public class BedController : DefenceScript {
}

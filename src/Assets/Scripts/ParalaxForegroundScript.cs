using UnityEngine;

// The urban foreground objects cross the screen as the mall litter does
public class ParalaxForegroundScript : LitterScript 
{
}

/*
 * Attack subtype adding flags for dodging threat and boosting area, and an accuracy value.
 */
using UnityEngine;


public class combatbooster:combatattack
{

public bool bdodgethreat;

public bool bboostaoe;

public int iaccuracy;
}

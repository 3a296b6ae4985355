/*
 * Abstract base for character data assets, adding nothing to ScriptDataBase.
 */
using GARMERO.GameProgress;
using UnityEngine;

public abstract class CharactorDataBase: ScriptDataBase
{
    
}

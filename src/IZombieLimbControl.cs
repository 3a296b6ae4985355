/*
 * Returns the limbs it controls as a List of ILimb.
 */
using System.Collections.Generic;

public interface IZombieLimbControl
{
    List<ILimb> GetAllLimbs();
}

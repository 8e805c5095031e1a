/*
 * Walks a chain of linked lab objects to find its two outer ends and records them in one record,
 * which is appended to the shared ChemCommon.logicDaoGuans list. The walk starts with linkNo 0 on
 * an object that has a free or externally connected end. It then recurses segment by segment,
 * passing the same record along, until it reaches an end that is not joined to another chain
 * segment. A flag in intDates[0] marks each visited segment so that the same chain is not recorded
 * twice. Nothing here clears that flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
	/// <summary>
	/// Returns true only when a complete record was added to the list. The record is created on the
	/// linkNo 0 call and mutated through every recursive call, so a caller passing linkNo 1 or 2
	/// must supply a non-null record. linkNo says which end of this object to continue out of: 1
	/// for the end found under the 31602 link name, 2 for the one under 31632. Any other linkNo
	/// value returns false.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool CreatLogicDaoGuan(object labObjDaoGuan, object newLogicDaoGuan, int linkNo)
	{
		// The visited flag ends the walk in a loop of segments. It also stops a later scan from
		// starting a second record at the other outer end of a chain that has already been
		// recorded.
		if (((LabObject)labObjDaoGuan).intDates[0] == 1)
		{
			return false;
		}
		// On a start call, an end is treated as an outer end when nothing is linked there, or when
		// it links to exactly one object whose name lacks the 31932 prefix. An end with both a
		// LinkedTo and a LinkedBy, or one leading to a prefixed object, is not an outer end.
		if (linkNo == 0)
		{
			bool firstEndSet = false;
			Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
			Lab3D.LinkedBy linkedBy = Lab3D.FindLinkedByByLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
			// Example: end 1 is unlinked. The record then gets daoGuan1 set to this object with
			// daoGuan1LinkNO 1 and labObj1 null, and the object is marked visited.
			if (linkedTo == null && linkedBy == null)
			{
				if (newLogicDaoGuan == null)
				{
					newLogicDaoGuan = new ChemCommon.LogicDaoGuan();
				}
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1 = (LabObject)labObjDaoGuan;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1LinkNO = 1;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj1 = null;
				((LabObject)labObjDaoGuan).intDates[0] = 1;
				firstEndSet = true;
			}
			else if (linkedTo != null && linkedBy == null)
			{
				LabObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				// The other object is kept as labObj1 through an `as` cast, so it is null when
				// that object is not a LabObjectChem.
				if (!linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932)))
				{
					if (newLogicDaoGuan == null)
					{
						newLogicDaoGuan = new ChemCommon.LogicDaoGuan();
					}
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1 = (LabObject)labObjDaoGuan;
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1LinkNO = 1;
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj1 = linkedObject as LabObjectChem;
					((LabObject)labObjDaoGuan).intDates[0] = 1;
					firstEndSet = true;
				}
			}

			// With end 1 fixed as the chain's start, the walk continues out of end 2.
			if (firstEndSet)
			{
				Lab3D.LinkedTo otherLinkedTo = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
				Lab3D.LinkedBy otherLinkedBy = Lab3D.FindLinkedByByLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
				// Both ends are outer ends, so the single object is both ends of the chain and the
				// record is complete.
				if (otherLinkedTo == null && otherLinkedBy == null)
				{
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 2;
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = null;
					ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
					return true;
				}
				if (otherLinkedBy == null)
				{
					LabObject linkedObject = Lab3D.FindLabObjectByGuid(otherLinkedTo.guid);
					// A prefixed neighbour is another segment, and the recursion continues out of
					// its opposite end. Example: this end links to the neighbour's 31602 end, so
					// the call uses linkNo 2 to leave by the neighbour's 31632 end.
					if (linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932)))
					{
						if (otherLinkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
						{
							return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 2);
						}
						if (otherLinkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
						{
							return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 1);
						}
						// If the neighbour's link name matches neither end, nothing is added. The
						// call then falls through to the final return false.
						UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
					}
					else
					{
						// The neighbour is not a segment, so it becomes labObj2 and closes the
						// chain.
						if (newLogicDaoGuan == null)
						{
							UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62104));
						}
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 2;
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = linkedObject as LabObjectChem;
						ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
						return true;
					}
				}
				else
				{
					// Something is linked onto this end. The object linked here is followed
					// without a prefix check, and its linkByNameSW picks the end to leave by.
					LabObject linkedObject = Lab3D.FindLabObjectByGuid(otherLinkedBy.linkByGuid);
					if (otherLinkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
					{
						return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 2);
					}
					if (otherLinkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
					{
						return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 1);
					}
				}
			}
			else
			{
				// Mirror of the end 1 case. If end 2 is the outer end, the record starts there
				// with daoGuan1LinkNO 2, and the walk then proceeds out of end 1.
				bool secondEndSet = false;
				Lab3D.LinkedTo otherLinkedTo = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
				Lab3D.LinkedBy otherLinkedBy = Lab3D.FindLinkedByByLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
				if (otherLinkedTo == null && otherLinkedBy == null)
				{
					// A record passed in on this path is reported through the log and replaced by
					// a new one.
					if (newLogicDaoGuan != null)
					{
						UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
					}
					newLogicDaoGuan = new ChemCommon.LogicDaoGuan();
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1 = (LabObject)labObjDaoGuan;
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1LinkNO = 2;
					((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj1 = null;
					((LabObject)labObjDaoGuan).intDates[0] = 1;
					secondEndSet = true;
				}
				else if (otherLinkedTo != null && otherLinkedBy == null)
				{
					LabObject linkedObject = Lab3D.FindLabObjectByGuid(otherLinkedTo.guid);
					if (!linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932)))
					{
						if (newLogicDaoGuan != null)
						{
							UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
						}
						newLogicDaoGuan = new ChemCommon.LogicDaoGuan();
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1 = (LabObject)labObjDaoGuan;
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan1LinkNO = 2;
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj1 = linkedObject as LabObjectChem;
						((LabObject)labObjDaoGuan).intDates[0] = 1;
						secondEndSet = true;
					}
				}

				// If neither end qualified, both flags stay false and the object is not marked. A
				// middle segment therefore returns false when used as a start. Such a segment is
				// only reached through recursion from a chain's outer end.
				if (secondEndSet)
				{
					Lab3D.LinkedTo firstLinkedTo = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
					Lab3D.LinkedBy firstLinkedBy = Lab3D.FindLinkedByByLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
					// Both ends are free. The same object closes the record, with daoGuan2LinkNO
					// set to 1.
					if (firstLinkedTo == null && firstLinkedBy == null)
					{
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 1;
						((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = null;
						ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
						return true;
					}
					if (firstLinkedBy == null)
					{
						LabObject linkedObject = Lab3D.FindLabObjectByGuid(firstLinkedTo.guid);
						if (linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932)))
						{
							if (firstLinkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
							{
								return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 2);
							}
							if (firstLinkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
							{
								return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 1);
							}
							UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
						}
						else
						{
							if (newLogicDaoGuan == null)
							{
								UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
							}
							((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
							((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 1;
							((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = linkedObject as LabObjectChem;
							ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
							return true;
						}
					}
					else
					{
						LabObject linkedObject = Lab3D.FindLabObjectByGuid(firstLinkedBy.linkByGuid);
						if (firstLinkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
						{
							return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 2);
						}
						if (firstLinkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
						{
							return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 1);
						}
					}
				}
			}
		}
		// A recursive step that leaves by end 1. The segment is marked visited before its
		// neighbours are examined, so a loop back to it returns false.
		if (linkNo == 1)
		{
			((LabObject)labObjDaoGuan).intDates[0] = 1;
			Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
			Lab3D.LinkedBy linkedBy = Lab3D.FindLinkedByByLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
			// An unlinked exit end closes the chain with this segment as daoGuan2 and no attached
			// object.
			if (linkedTo == null && linkedBy == null)
			{
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 1;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = null;
				ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
				return true;
			}
			// A LinkedTo on the exit end either leads on to another prefixed segment or attaches a
			// final object as labObj2.
			if (linkedBy == null)
			{
				LabObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				if (linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932)))
				{
					if (linkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
					{
						return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 2);
					}
					if (linkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
					{
						return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 1);
					}
					// An unmatched link name on a prefixed neighbour stops the walk without adding
					// the record.
					UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
					return false;
				}
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 1;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = linkedObject as LabObjectChem;
				ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
				return true;
			}
			// For a LinkedBy, the object linked onto this end is followed. The end it joined
			// through decides the next linkNo: joining by its 31602 end means leaving by 2,
			// otherwise leaving by 1.
			LabObject linkedByObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (linkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
			{
				return CreatLogicDaoGuan(linkedByObject, newLogicDaoGuan, 2);
			}
			if (linkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
			{
				return CreatLogicDaoGuan(linkedByObject, newLogicDaoGuan, 1);
			}
			// If the link name matches neither end, the walk stops and the record is not added.
			return false;
		}
		// Same steps as the linkNo 1 case, but leaving by the 31632 end and recording
		// daoGuan2LinkNO 2.
		if (linkNo == 2)
		{
			((LabObject)labObjDaoGuan).intDates[0] = 1;
			Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
			Lab3D.LinkedBy linkedBy = Lab3D.FindLinkedByByLinkNameSW((LabObject)labObjDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
			if (linkedTo == null && linkedBy == null)
			{
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 2;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = null;
				ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
				return true;
			}
			if (linkedBy == null)
			{
				LabObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				if (linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932)))
				{
					if (linkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
					{
						return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 2);
					}
					if (linkedTo.linkNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
					{
						return CreatLogicDaoGuan(linkedObject, newLogicDaoGuan, 1);
					}
					UnityEngine.Debug.LogError((object)JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62120));
					return false;
				}
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2 = (LabObject)labObjDaoGuan;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).daoGuan2LinkNO = 2;
				((ChemCommon.LogicDaoGuan)newLogicDaoGuan).labObj2 = linkedObject as LabObjectChem;
				ChemCommon.logicDaoGuans.Add((ChemCommon.LogicDaoGuan)newLogicDaoGuan);
				return true;
			}
			LabObject linkedByObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (linkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)))
			{
				return CreatLogicDaoGuan(linkedByObject, newLogicDaoGuan, 2);
			}
			if (linkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)))
			{
				return CreatLogicDaoGuan(linkedByObject, newLogicDaoGuan, 1);
			}
			return false;
		}
		// Reached by a start call whose object has no outer end, or whose walk met an unmatched
		// link name, and by any linkNo other than 0, 1 or 2.
		return false;
	}
}

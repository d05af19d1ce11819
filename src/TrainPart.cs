/*
 * Shows or hides two groups of mesh parts depending on where the conductor is relative to the
 * train. In front, both groups show; inside, only the behind group shows; behind, both are hidden.
 * Missing entries are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainPart : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> m_conductorInTraneHideParts = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_conductorBehindTraneHideParts = new List<GameObject>();

	public void UpdateVisabilityPartsIfConductorInTrain ()
	{
		ConductorInTraneHideParts( false );
		ConductorBehindTraneHideParts( true );
	}

	public void UpdateVisabilityPartsIfConductorBehindTrain ()
	{
		ConductorInTraneHideParts( false );
		ConductorBehindTraneHideParts( false );
	}

	public void UpdateVisabilityPartsIfConductorInFrontOfTrain ()
	{
		ConductorInTraneHideParts( true );
		ConductorBehindTraneHideParts( true );
	}

	void ConductorInTraneHideParts ( bool show )
	{
		foreach ( GameObject go in m_conductorInTraneHideParts )
		{
			if ( go )
			{
				// Each listed object needs a MeshRenderer; the null check covers only destroyed or
				// empty slots.
				go.GetComponent<MeshRenderer>().enabled = show;
			}
		}
	}

	void ConductorBehindTraneHideParts ( bool show )
	{
		foreach ( GameObject go in m_conductorBehindTraneHideParts )
		{
			if ( go )
			{
				go.GetComponent<MeshRenderer>().enabled = show;
			}
		}
	}
}

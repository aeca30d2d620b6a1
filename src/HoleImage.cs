/*
 * An Image that, when nested under a mask, draws only where the stencil does not match its mask
 * depth, which is the reverse of a normal masked Image, so it appears outside the mask's shape.
 * With stencil depth 0, or with its own Mask active, the base material comes back unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// 穿透挖空Image
/// </summary>
public class HoleImage : Image
{
	public override Material GetModifiedMaterial(Material baseMaterial)
	{
		var toUse = baseMaterial;

		if (m_ShouldRecalculateStencil)
		{
			var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
			m_StencilValue = maskable ? MaskUtilities.GetStencilDepth(transform, rootCanvas) : 0;
			m_ShouldRecalculateStencil = false;
		}

		var maskComponent = GetComponent<Mask>();
		if (m_StencilValue > 0)
		{
			if (maskComponent == null || !maskComponent.IsActive())
			{
				// At depth 2 the reference and read mask are both (1<<2)-1 = 3, and a write mask
				// of 0 leaves the stencil untouched.
				var maskMat = StencilMaterial.Add(toUse, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
				StencilMaterial.Remove(m_MaskMaterial);
				m_MaskMaterial = maskMat;
				toUse = m_MaskMaterial;
			}
		}
		return toUse;
	}
}

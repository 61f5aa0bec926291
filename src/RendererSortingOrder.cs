using UnityEngine;

/**
 * Augment a given renderer's sorting order parameters. 
 * Allows sorting order and sorting layer customization for particle engines and children renderers.
 */
[RequireComponent(typeof(Renderer))]
public class RendererSortingOrder : MonoBehaviour
{
	public string sortingLayer;
	public int sortingOrder;

    [Tooltip("Child add this value to their ;ex : childRenderer = 100, sortingOrder = 1000 --> sorted = 1100")]
	public bool sortChildren = true;
	// Order last added to the children, taken back off before the next one is added.
	private int addedOrder;

	void Awake ()
	{
		if(string.IsNullOrEmpty(sortingLayer))
				sortingLayer = "Default";

		if(renderer)
		{
			renderer.sortingOrder = sortingOrder;
			renderer.sortingLayerName = sortingLayer;
		}

		if(particleSystem)
		{
			particleSystem.renderer.sortingOrder = sortingOrder;
			particleSystem.renderer.sortingLayerName = sortingLayer;
		}

		if(sortChildren)
		{
			foreach(var childr in GetComponentsInChildren<Renderer>())
			{
				if(childr == renderer)
					continue;
				// Child renderers keep their own order as an offset, e.g. 100 + 1000 gives 1100.
				childr.sortingOrder = childr.sortingOrder-addedOrder+sortingOrder;
				childr.sortingLayerName = sortingLayer;
			}
			addedOrder = sortingOrder;

			foreach(var childp in GetComponentsInChildren<ParticleSystem>())
			{
				// Particle renderers are set to sortingOrder outright, without adding their own
				// order.
				childp.renderer.sortingOrder = sortingOrder;
				childp.renderer.sortingLayerName = sortingLayer;
			}
		}
	}

    /**
     * Sets a new sorting order and sorting layer, then applies them again.
     */ 
	public void ReSort (int order = 0, string layer = "Default")
	{
		this.sortingOrder = order;
		this.sortingLayer = layer;
		// Re-running Awake puts the new order in place of the one added to the children before.
		Awake();
	}

}

/*
 * Extends IControllerTemplate with three get-only axes: leftPedal, rightPedal and slide.
 */
namespace Rewired
{
	public interface IFlightPedalsTemplate : IControllerTemplate
	{
		IControllerTemplateAxis leftPedal { get; }

		IControllerTemplateAxis rightPedal { get; }

		IControllerTemplateAxis slide { get; }
	}
}

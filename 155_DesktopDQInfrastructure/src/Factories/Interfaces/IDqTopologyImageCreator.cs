/*
 * Declares the contract that renders DQ topology data into image bytes.
 */
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Factories.Interfaces;

public interface IDqTopologyImageCreator
{
	byte[] GetTopologyImage(DQTopologyData topology);
}

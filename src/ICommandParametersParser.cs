/*
 * Declares turning a list of command-line arguments into an ICommandParameters.
 */
using System.Collections.Generic;

namespace Launcher
{
    public interface ICommandParametersParser
    {
        ICommandParameters Parse(IList<string> parameters);
    }
}

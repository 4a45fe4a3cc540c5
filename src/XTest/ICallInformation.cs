/*
 * Contract that returns active calls as CallInformation entries, given an Exclude object.
 */
using System.Collections.Generic;

namespace XTest
{
    interface ICallInformation
    {
        List<CallInformation> GetActiveCalls(object Exclude);
    }
}

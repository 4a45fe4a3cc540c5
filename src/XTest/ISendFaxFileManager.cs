/*
 * Exposes the fax documents held by a manager as one list.
 */
using System.Collections.Generic;

namespace XTest
{
    interface ISendFaxFileManager
    {
        List<ISendFaxDocument> Documents { get; }
    }
}

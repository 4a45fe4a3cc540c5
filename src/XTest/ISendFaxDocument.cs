/*
 * Read-only view of a fax document: file, description, resolution text, preview and full image.
 */
using System.Drawing;

namespace XTest
{
    interface ISendFaxDocument
    {
        string Filename { get; }

        string Description { get; }

        string Resolution { get; }

        Image Preview { get; }

        Image FullImage { get; }
    }
}

// Stand-in for the Resco ImageListEx component (not available here): a list of images that an ImageButton can draw from.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Resco.Controls
{
    public class ImageListEx : Component, ISupportInitialize
    {
        public List<Image> Images { get; } = new List<Image>();
        public SizeF AutoScaleDimensions { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

using System.Collections.Generic;
using System.Drawing;

namespace ImageFiles
{
    /// <summary>
    /// The icons a file (icon, program or library) holds, in their index order.
    /// </summary>
    public class ImageFileDescriptor
    {
        private readonly List<IImageData> images = new List<IImageData>();

        private string currentFilePath;

        private int currentIndex = -1;

        public int Count => images.Count;

        public IImageData this[int index] => images[index];

        public string getCurrentFilePath() => currentFilePath;

        public void setCurrentIndex(int index) => currentIndex = index;

        public void ParserImagePath(string path)
        {
            images.Clear();
            currentFilePath = path;
            int count = IconExtractor.GetIconCount(path);
            for (int i = 0; i < count; i++)
            {
                IImageData image = IconExtractor.ExtractIcon(path, i);
                if (image != null)
                {
                    images.Add(image);
                }
            }
        }
    }
}

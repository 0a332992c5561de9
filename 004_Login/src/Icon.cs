using System.Drawing;

namespace Login
{
    // An entry of the carousel or of a list: a system icon, a user (Password is StrToMD5 text) or an avatar.
    public class Icon
    {
        public IconType IconType;
        public string Text { get; set; }
        public string Password { get; set; }
        public string BitmapFileName { get; set; }
        public Bitmap Bitmap;

        public Icon(IconType iconType, string bitmapFileName, string text, string password)
        {
            IconType       = iconType;
            BitmapFileName = bitmapFileName;
            Text           = text;
            Password       = password;
            LoadIcon();
        }

        public void LoadIcon()
        {
            Bitmap = (Bitmap)Image.FromFile(BitmapFileName);
        }
    }
}

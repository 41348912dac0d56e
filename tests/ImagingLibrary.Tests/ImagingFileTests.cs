using System.Drawing;
using System.IO;
using Dorvolor.DataTypes.ImagingClasses;
using ImagingLibrary;
using Xunit;

public class ImagingFileTests
{
    [Fact]
    public void Imaging_file_path_holds_code_time_point_and_mapped_type()
    {
        var timePoint = new TimePoint { Id = 3 };
        Assert.Equal(@"C:\img\AB1203.I13", RasterImageEditor.GetDolphinImagePath("AB12", timePoint, new ImageType { Id = 0 }, @"C:\img"));
        Assert.Equal(@"C:\img\AB1203.I21", RasterImageEditor.GetDolphinImagePath("AB12", timePoint, new ImageType { Id = 14 }, @"C:\img"));
        Assert.Equal(@"C:\img\AB1203.I-01", RasterImageEditor.GetDolphinImagePath("AB12", timePoint, new ImageType { Id = 5 }, @"C:\img"));
    }

    [Fact]
    public void Imaging_file_is_read_whole_or_as_a_thumbnail_and_given_as_JPEG()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var timePoint = new TimePoint { Id = 7 };
        var imageType = new ImageType { Id = 1 };
        string path = RasterImageEditor.GetDolphinImagePath("CD34", timePoint, imageType, dir);
        Directory.CreateDirectory(dir);
        try
        {
            using (var bitmap = new Bitmap(400, 200))
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);

            OurImage whole = RasterImageEditor.GetDolphinImage(9, "CD34", timePoint, imageType, ImageFormat.Large, dir);
            OurImage thumbnail = RasterImageEditor.GetDolphinImage(9, "CD34", timePoint, imageType, ImageFormat.Small, dir);

            Assert.Equal("CD3407.I10", whole.FileName.Substring(whole.FileName.Length - 10));
            Assert.Equal(new FileInfo(path).Length, whole.ImageSize);
            Assert.Equal(ImageFormat.Small, whole.ImageFormat);
            using (var image = Image.FromStream(new MemoryStream(whole.ImageBytes)))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                Assert.Equal(400, image.Width);
            }
            using (var image = Image.FromStream(new MemoryStream(thumbnail.ImageBytes)))
                Assert.Equal(new Size(128, 64), image.Size);
        }
        finally
        {
            File.Delete(path);
            Directory.Delete(dir);
        }
    }

    [Fact]
    public void A_missing_imaging_file_or_time_point_gives_no_image()
    {
        var imageType = new ImageType { Id = 2 };
        OurImage missing = RasterImageEditor.GetDolphinImage(9, "EF56", new TimePoint { Id = 1 }, imageType, ImageFormat.Large, Path.GetTempPath());
        Assert.Null(missing.ImageBytes);
        Assert.Null(missing.FileName);

        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        OurImage none = RasterImageEditor.GetLatestDolphinImage(9, "EF56", imageType, ImageFormat.Large, dir);
        Assert.Null(none.TimePoint);
        Assert.Null(none.ImageBytes);
        Assert.Equal("EF56", none.PrimaryCode);
        Directory.Delete(dir);
    }
}

/*
 * Kinds of attachment, from QR codes and GPS positions to photos, videos, audio and files.
 */
namespace Telbera.MobileAction.Models
{
    public enum AttachmentType
    {
        QrCode,
        GpsPosition,
        CameraPhoto,
        GalleryPhoto,
        Audio,
        File,
        CameraVidoe,
        GalleryVidoe,
        None,
    }
}

namespace NCommon
{
    /// <summary>
    /// An annotation that holds its timeline fields and its window fields (owner, form and video
    /// size) in one object.
    /// </summary>
    public interface IPlayerAnnotation : IAnnotation, IAnnotationWithForms
    {
    }
}

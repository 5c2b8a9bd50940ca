namespace PELVAVIO.Common.CompactFramework {
    /// <summary>
    /// Context handed to ISerializable.GetObjectData; this implementation carries no state.
    /// </summary>
    public struct StreamingContext {
    }
}

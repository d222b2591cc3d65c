using GarmeLia.Common;

namespace SytaLin {
  /// <summary>
  /// A request that carries nothing beyond its command name.
  /// </summary>
  public class NoneRequest : BaseRequest {
  }

  /// <summary>
  /// A reply that carries only the result and error fields.
  /// </summary>
  public class NoneNotify : BaseNotify {
  }
}

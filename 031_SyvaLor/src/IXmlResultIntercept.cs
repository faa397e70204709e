/*
 * Single-method callback contract in the standard sender-and-args event handler shape.
 */
namespace SyvaLor
{
    public interface IXmlResultIntercept
    {
        void XmlInterceptHandler(object sender, XmlInterceptHandlerArgs args);
    }
}

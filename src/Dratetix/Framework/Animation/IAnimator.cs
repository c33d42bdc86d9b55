namespace Dratetix.Framework.Animation
{
    /// <summary>
    /// 抽象一个插值器
    /// </summary>
    /// <typeparam name="T">插值的数值类型</typeparam>
    public interface IAnimator<T>
    {
        /// <summary>
        /// 做相应的插值
        /// </summary>
        /// <param name="fromValue">起始值</param>
        /// <param name="toValue">结束值</param>
        /// <param name="t">插值公式的参数</param>
        /// <returns>返回本次插值产生的值</returns>
        T interpolate(T fromValue, T toValue, float t);
    }
}

namespace Oblalix.Net.Core
{
    /// <summary>
    /// 加密特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class EncryptionAttribute : Attribute
    {
        /// <summary>
        /// 加密方式
        /// </summary>
        public int EncryptType { get; set; } = 10;

        #region EncryptionAttribute
        /// <summary>
        /// 初始化 
        /// </summary>
        public EncryptionAttribute():base() { }

        /// <summary>
        /// 指定加密方式 初始化 
        /// </summary>
        /// <param name="encryptType">加密方式</param>
        public EncryptionAttribute(int encryptType)
        {
            // The parameterless constructor leaves EncryptType at 10. This one stores any passed
            // value without a range check.
            this.EncryptType = encryptType;
        }
        #endregion
    }
}

/*
 * Sets a control property from any thread, moving the assignment onto the control's UI thread when
 * required.
 */
using System;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Reflection;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinTree;
using TelmeVo;

namespace CyriRa {
    public static class Helper {
        public static void SetPropertyThreadSafe<TResult>(
            this Control @this,
            Expression<Func<TResult>> property,
            TResult value
        ) {
            // The lambda body is expected to be a property access, such as () => label.Text, and
            // supplies the property name.
            var memberExpression = property.Body as MemberExpression;

            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (@this.InvokeRequired) {
                // Re-enters this method on the UI thread, where the else branch runs.
                @this.Invoke(new Action(() => @this.SetPropertyThreadSafe(property, value)));
            } else {
                // Assigns by name through reflection on the control's runtime type.
                @this.GetType().InvokeMember(propertyInfo.Name,
                    BindingFlags.SetProperty, null, @this, new object[] {value});
            }
        }
    }
}

# End-to-end test of STK_M02's jobs on the page as `make run` serves it.
cd "$(dirname "$0")/.."
db=src/App_Data/STK.db s=127.0.0.1:8080 jar=$(mktemp) pass=0 fail=0
url=$s/stk/STK_M02.aspx?Sel=STK_M02
rm -f $db; make -s $db; sqlite3 $db "INSERT INTO USER_MENU VALUES('u1','STK_M02'),('u2','STK_M01'); INSERT INTO STK_CLASS VALUES('K1','C01','One')"
echo '<%@ Page Inherits="STK_M02" %><form runat="server"><% showAlert(FindControl<ScriptManager>("s").ID); %><asp:ScriptManager ID="S" runat="server"/></form>' >src/T.aspx
setsid make -s run >/dev/null 2>&1 & trap "kill -- -$!; rm src/T.aspx $jar" EXIT
get() { page=$(curl -sf -b $jar -c $jar "$@" | tr -d "\n"); html=$page; }
for i in {1..60}; do get "$s/Login.aspx?u=u2&r=/"; [ "$page" ] && break; sleep 1; done
post() { get $url -d "__EVENTTARGET=ASPxGridView1&__EVENTARGUMENT=$1&$2" --data-urlencode __VIEWSTATE=$(sed 's/.*"__VIEWSTATE" value="\([^"]*\)".*/\1/' <<<"$html"); }
check() { grep -q "$2" <<<"$page" && ((++pass)) || { ((++fail)); echo "FAIL: $1"; }; }
sql() { page=$(sqlite3 $db "$1"); }

for u in "" u=u2; do get "$s/Login.aspx?$u&r=/"; get ${url%2}1; check "refused $u" MainPage.aspx?Sel=STK_M02; done
get "$s/Login.aspx?u=u1&r=/"
get $url; check "class listed, row lights up" "onmouseover=[^<]*<td>C01<td>One"
post New; post Update "CLASS_NO=&CLASS_NAME="; check "empty fields" "請輸入商品分類<td>.*請輸入商品分類名稱<td>.*新增錯誤"
post Update "CLASS_NO=C01&CLASS_NAME=x"; check "duplicate" "商品分類(C01)已經存在"
sql "SELECT COUNT(*) FROM STK_CLASS"; check "errors store nothing" ^1$
post Update "CLASS_NO=C02&CLASS_NAME=Two"; check "class added" "<td>C02<td>Two"
sql "SELECT MsgId FROM STK_CLASS WHERE CLASS_NO='C02'"; check "upper-case GUID" "^[0-9A-F-]\{36\}$"
post K1; check "number read-only" 'readonly=[^>]*"CLASS_NO"[^>]*LightGr'
post Update "CLASS_NO=C01&CLASS_NAME="; check "edit error" 修改錯誤
post Update "CLASS_NO=C01&CLASS_NAME=Uno"; sql "SELECT CLASS_NAME FROM STK_CLASS WHERE MsgId='K1'"; check "name stored" ^Uno$
get $s/T.aspx?Sel=STK_M02; check "FindControl, showAlert" "alert('S')"
echo "$pass passed, $fail failed"
((!fail))

MCS = mcs -nologo -t:library -r:System.Web -r:System.Web.Extensions -r:System.Data -r:System.Drawing -r:System.Configuration -r:Mono.Data.Sqlite
.PHONY: run test

src/bin/STK.dll: src/bin/stubs.dll src/*/*.cs
	$(MCS) -out:$@ -r:$^

src/bin/stubs.dll: stubs/*.cs
	mkdir -p src/bin && cp stubs/Login.aspx src
	$(MCS) -out:$@ $^

src/App_Data/STK.db:
	mkdir -p src/App_Data && sqlite3 $@ < src/schema.sql

run: src/bin/STK.dll src/App_Data/STK.db
	cd src && fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9000 & trap "kill $$!" EXIT; nginx -p . -c nginx.conf -g "daemon off;"

test: src/bin/STK.dll
	bash test/run.sh

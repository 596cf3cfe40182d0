PG = runuser -u postgres -- /usr/lib/postgresql/15/bin/
PGDATA = /tmp/stk-pgdata
RUN = /tmp/stk-run
PSQL = psql -h 127.0.0.1 -p 5433 -U postgres -q -v ON_ERROR_STOP=1

build:
	dpkg -s mono-fastcgi-server4 mono-devel nginx-light >/dev/null || (apt-get update && \
	    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-fastcgi-server4 mono-devel nginx-light)
	dotnet build src/Web -o src/Web/bin

start: build stop
	rm -rf $(PGDATA) && install -d -o postgres $(PGDATA) $(RUN)
	$(PG)initdb -D $(PGDATA) -A trust -E UTF8 >/dev/null
	$(PG)pg_ctl -D $(PGDATA) -o "-p 5433 -k /tmp" -l $(PGDATA)/log -w start
	$(PSQL) -c "create database stk" && $(PSQL) -d stk -f src/Web/App_Data/schema.sql
	fastcgi-mono-server4 /applications=/:$(CURDIR)/src/Web /socket=tcp:127.0.0.1:9000 >$(RUN)/fcgi.log 2>&1 & echo $$! >$(RUN)/fcgi.pid
	nginx -p $(CURDIR)/ -c nginx.conf
	for i in $$(seq 60); do curl -sf -o /dev/null 127.0.0.1:8080/MainPage.aspx && exit; sleep 1; done; exit 1

stop:
	-kill $$(cat $(RUN)/*.pid) && rm $(RUN)/fcgi.pid && sleep 2
	-$(PG)pg_ctl -D $(PGDATA) -m fast stop

test: start
	python3 -m pytest -q tests; status=$$?; $(MAKE) stop; exit $$status

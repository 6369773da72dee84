SITE = $(CURDIR)/site
MONO_SERVER = fastcgi-mono-server4 /applications=/:$(SITE) /socket=tcp:127.0.0.1:9000
NGINX_SERVER = nginx -p $(SITE)/ -c $(CURDIR)/nginx.conf -e stderr

all: $(SITE)/bin/AddToken.dll
	cp src/*.aspx src/*.master src/web.config $(wildcard stubs/*.aspx) $(SITE)/

$(SITE)/bin/AddToken.dll: $(wildcard src/*.cs)
	mkdir -p $(SITE)/bin
	mcs -t:library -r:System.Web -out:$@ $^

run: all
	$(MONO_SERVER) & pid=$$!; trap : INT TERM; $(NGINX_SERVER); kill $$pid

test: all
	MONO_SERVER="$(MONO_SERVER)" NGINX_SERVER="$(NGINX_SERVER)" bash tests/run.sh

.PHONY: all run test
